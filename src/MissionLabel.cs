using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mission row: its text and progress, with the delayed animations of the results screen.
/// </summary>
public class MissionLabel : MonoBehaviour
{
	private Mission mission;

	public void Poblate(Mission _mission)
	{
		mission = _mission;
		transform.Find("text").GetComponent<Text>().text = _mission.GetText();
		SetProgress(_mission.GetLastProgress());
	}

	/// <summary>
	/// Shows this run's progress after the delay.
	/// </summary>
	public void DoAnimation(float _delay)
	{
		Invoke("ShowProgress", _delay);
	}

	/// <summary>
	/// Brings the row in from the left to x = 0 after the delay.
	/// </summary>
	public void DoEnter(float _delay)
	{
		Invoke("Enter", _delay);
	}

	private void ShowProgress()
	{
		SetProgress(mission.GetProgress());
	}

	private void Enter()
	{
		Vector3 position = transform.localPosition;
		position.x = 0f;
		transform.localPosition = position;
	}

	private void SetProgress(int _progress)
	{
		transform.Find("progress").GetComponent<Text>().text = _progress + "/" + mission.target;
	}
}
