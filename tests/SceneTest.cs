using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so tests run one at a time, each from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		EngineHost.Reset();
	}
}
