/*
 * Each test builds a fresh ARScene on the harness's service and then drives it as the tracker and
 * the touch layer would: it sets trackable statuses with OnTrackerUpdate, raises taps through
 * EasyTouch's static handlers and calls the character's animation-event handlers directly. The
 * checks then read the scene's state machine, the animator's fired triggers, renderers, the sound,
 * a blend shape and the snap statistics taken from the harness. Frames advance only through
 * Engine.RunFrame or RunFrames, each of which moves Time.time on by 0.02 seconds. xUnit makes a
 * new instance per fact, so the constructor's build and frame come before each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class ARSceneTests : SceneTest {
	readonly ARScene scene;

	/// <summary>
	/// The stub engine sends Start to a newly active behaviour only at the next frame, so this
	/// single frame lets every behaviour of the built scene run Start before any test acts.
	/// </summary>
	public ARSceneTests() {
		scene = new ARScene(service);
		Engine.RunFrame();
	}

	/// <summary>
	/// Passing true includes inactive objects, so objects that are switched off are still counted.
	/// With the enabled flags of renderers, colliders and wireframe behaviours joined, the test
	/// below expects six flags in all.
	/// </summary>
	bool[] WireframeSwitches() {
		return scene.wireframeTarget.GetComponentsInChildren<Renderer>(true).Select(r => r.enabled)
			.Concat(scene.wireframeTarget.GetComponentsInChildren<Collider>(true).Select(c => c.enabled))
			.Concat(scene.wireframeTarget.GetComponentsInChildren<WireframeBehaviour>(true).Select(w => w.enabled)).ToArray();
	}

	[Fact]
	public void TapHidesTheInstructionsAndSetsReady() {
		Assert.Equal(StateMachine.SceneState.NotReady, scene.stateMachine.state);
		Assert.True(scene.instructions.gameObject.activeSelf);
		EasyTouch.On_SimpleTap(new Gesture());
		Engine.RunFrame();
		Assert.False(scene.instructions.gameObject.activeSelf);
		Assert.Equal(StateMachine.SceneState.Ready, scene.stateMachine.state);
	}

	[Fact]
	public void CharacterThrowsWhenFoundPlaysItsEventsAndCancelsWhenLost() {
		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.Equal(new string[] { "throw" }, scene.animator.firedTriggers);
		scene.luckEvents.OnPlayDidBegin();
		Assert.True(scene.football.renderer.enabled);
		scene.luckEvents.OnBallDidSnap();
		Assert.True(scene.sound.isPlaying);
		scene.luckEvents.OnCelebrationDidBegin();
		Assert.False(scene.football.renderer.enabled);

		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.Equal(new string[] { "throw", "cancel" }, scene.animator.firedTriggers);
		Assert.False(scene.sound.isPlaying);
	}

	[Fact]
	public void CharacterCountsExtendedTrackingAsFoundAndGuardsOnTheSound() {
		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.EXTENDED_TRACKED);
		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Assert.Equal(new string[] { "throw", "throw" }, scene.animator.firedTriggers);

		scene.sound.Play();
		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.Equal(2, scene.animator.firedTriggers.Count);

		scene.luckEvents.OnPlayDidBegin();
		scene.luckEvents.OnIdleDidBegin();
		Assert.False(scene.football.renderer.enabled);
		scene.luckEvents.OnPlayDidBegin();
		scene.luckEvents.OnPlaySetupDidBegin();
		Assert.False(scene.football.renderer.enabled);
	}

	[Fact]
	public void WireframeTargetSwitchesAllUnderItOnlyWhenDetectedOrTracked() {
		TrackableBehaviour target = scene.wireframeTarget.GetComponent<TrackableBehaviour>();
		Assert.Equal(6, WireframeSwitches().Length);
		foreach(TrackableBehaviour.Status status in new[] { TrackableBehaviour.Status.DETECTED, TrackableBehaviour.Status.TRACKED }) {
			target.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
			Assert.All(WireframeSwitches(), Assert.False);
			target.OnTrackerUpdate(status);
			Assert.All(WireframeSwitches(), Assert.True);
		}
		target.OnTrackerUpdate(TrackableBehaviour.Status.EXTENDED_TRACKED);
		Assert.All(WireframeSwitches(), Assert.False);
	}

	[Fact]
	public void CharacterLooksAtTheCameraAndEasesItsSmile() {
		Animator animator = scene.luck.GetComponent<Animator>();
		Assert.Equal(scene.arCamera.transform.position, animator.lookAtPosition);
		Assert.Equal(1f, animator.lookAtWeight);

		SkinnedMeshRenderer face = scene.luck.transform.FindChild("Face").GetComponent<SkinnedMeshRenderer>();
		float first = face.GetBlendShapeWeight(0);
		Engine.RunFrames(300);
		Assert.InRange(first, 1f, 5f);
		Assert.InRange(face.GetBlendShapeWeight(0), 99f, 100f);
		scene.smile.smiley = false;
		Engine.RunFrames(300);
		Assert.InRange(face.GetBlendShapeWeight(0), 0f, 1f);
	}

	[Fact]
	public void VuforiaBehavioursPrepareTheScene() {
		Assert.Null(scene.luckTarget.GetComponent<MeshRenderer>());
		Assert.Null(scene.luckTarget.GetComponent<MeshFilter>());
		Assert.Null(scene.word.GetComponent<MeshRenderer>());
		Assert.Null(scene.word.transform.FindChild("Text"));
		Assert.Same(scene.maskMaterial, scene.luckTarget.transform.FindChild("Occluder").renderer.sharedMaterial);
		QCARBehaviour qcar = scene.arCamera.GetComponent<QCARBehaviour>();
		Assert.IsType<AndroidUnityPlayer>(qcar.mAndroidUnityPlayer);
		Assert.NotNull(scene.arCamera.camera);
		Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
	}

	[Fact]
	public void MaskOutFillsEverySlotOfARendererWithSeveral() {
		GameObject occluder = new GameObject("Occluder with slots");
		occluder.SetActive(false);
		occluder.AddComponent<MeshRenderer>().sharedMaterials = new Material[] { new Material(), new Material(), new Material() };
		occluder.AddComponent<MaskOutBehaviour>().maskMaterial = scene.maskMaterial;
		occluder.SetActive(true);
		Engine.RunFrame();
		Assert.All(occluder.renderer.sharedMaterials, m => Assert.Same(scene.maskMaterial, m));
	}

	[Fact]
	public void ScreenshotSendsASnapStatisticWithTheFoundTargetOrNone() {
		EasyTouch.On_SimpleTap(new Gesture());
		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		scene.screenshotHandler.TakeScreenshot();
		Engine.RunFrames(11);
		Dictionary<string, string> snap = statistics.Next();
		Assert.Equal("Luck target", snap["marker"]);
		Assert.Equal("Luck", snap["model"]);

		scene.luckTarget.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		Engine.RunFrames(40);
		scene.screenshotHandler.TakeScreenshot();
		Engine.RunFrames(11);
		snap = statistics.Next();
		Assert.Equal("none", snap["marker"]);
		Assert.Equal("none", snap["model"]);
	}
}
