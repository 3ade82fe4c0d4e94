// The game's state is static, as in the engine: the tests run one at a time, each on a newly
// built scene, with the static state that a test may change set back as at the app's start.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected StoreGeneral store;

	protected Control control;

	protected SceneTest()
	{
		DebugMenu.mode = DebugMenu.Mode.Disabled;
		DebugMenu.inmortal = false;
		VolumeFilter.volumes = new[] { 1f, 1f, 1f, 1f, 1f };
		UnityEngine.Screen.width = 1000;
		Scene.Build();
		store = StoreGeneral.instance;
		control = Control.instance;
	}
}
