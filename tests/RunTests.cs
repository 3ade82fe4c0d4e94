using UnityEngine;
using Xunit;

public class RunTests : SceneTest
{
	[Fact]
	public void DeathOpensTheReviveMenuAndOverEndsTheRunOnTheResults()
	{
		GameObject chain = PoolMaster.SpawnReference("Entities", "chain", Vector3.zero, Quaternion.identity);
		Scene.Touch(chain.transform.Find("1"), "PlayerBrick");
		Assert.True(Control.dead);
		Assert.True(store.saveme.gameObject.activeSelf);
		Assert.False(store.hud.gameObject.activeSelf);
		store.saveme.Over();
		Assert.False(StoreGeneral.inGame);
		Assert.True(Results.instance.gameObject.activeSelf);
	}
}
