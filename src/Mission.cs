/// <summary>
/// Counts one event up to a target; its progress is saved.
/// </summary>
public class Mission
{
	public Session.Events type;

	public int target;

	private string key;

	private int lastProgress;

	public Mission(int _index, Session.Events _type, int _target)
	{
		type = _type;
		target = _target;
		key = "mission" + _index;
	}

	public bool completed { get { return GetProgress() >= target; } }

	public int GetProgress()
	{
		return SPlayerPrefs.GetInt(key, 0);
	}

	/// <summary>
	/// The progress when the session started.
	/// </summary>
	public int GetLastProgress()
	{
		return lastProgress;
	}

	public void NoteProgress()
	{
		lastProgress = GetProgress();
	}

	public void Add(int _count)
	{
		SPlayerPrefs.SetInt(key, System.Math.Min(GetProgress() + _count, target));
	}

	public void Complete()
	{
		SPlayerPrefs.SetInt(key, target);
	}

	public string GetText()
	{
		return Localization.GetText(60 + (int)type).Replace("{0}", target.ToString());
	}
}
