/*
 * Runs each CFX effect component on an object of its own, advances the engine by simulated
 * seconds, then checks rotation, position, destruction, activation or particle state. xUnit builds
 * a new instance for every test, so the constructor's Engine.Clear gives each test an empty
 * engine. Turned applies an object's rotation to a local axis so an orientation can be checked as
 * a world direction. AssertNear compares vectors component by component to two decimal places.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using Numerics = System.Numerics;

/// <summary>
/// The CFX components, each added to an object of its own and run through the engine's frames.
/// </summary>
public class EffectTests
{
	public EffectTests()
	{
		Engine.Clear();
	}

	/// <summary>
	/// The call needs transform.rotation to be usable as a System.Numerics quaternion; the result
	/// is converted back to the engine's Vector3.
	/// </summary>
	static Vector3 Turned(Transform transform, float x, float y, float z)
	{
		Numerics.Vector3 v = Numerics.Vector3.Transform(new Numerics.Vector3(x, y, z), transform.rotation);
		return new Vector3(v.X, v.Y, v.Z);
	}

	/// <summary>
	/// Precision 2 rounds both values to two decimals, so differences of a few thousandths still
	/// pass.
	/// </summary>
	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 2);
		Assert.Equal(expected.y, actual.y, 2);
		Assert.Equal(expected.z, actual.z, 2);
	}

	[Fact]
	public void AutoRotateTurnsBySpeedInItsSpace()
	{
		// The spinner keeps its defaults; the expected forward of (sin 80°, 0, cos 80°) after 2 s
		// means those defaults turn it 80 degrees about y in that time.
		CFX2_AutoRotate spinner = new GameObject("Spinner").AddComponent<CFX2_AutoRotate>();
		CFX_AutoRotate self = new GameObject("Self").AddComponent<CFX_AutoRotate>();
		CFX_AutoRotate world = new GameObject("World").AddComponent<CFX_AutoRotate>();
		world.space = Space.World;
		// Both start yawed 90° about y and spin 45°/s about z, so the only difference between them
		// is the space.
		foreach (CFX_AutoRotate rotate in new[] { self, world })
		{
			rotate.rotation = new Vector3(0, 0, 45);
			rotate.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
		// After 2 s each has turned 90° about z. In self space, local x turns onto local y, which
		// the yaw leaves as world up. In world space, the yaw has already sent x to -z, and a turn
		// about world z leaves -z where it is.
		Engine.Run(2);
		float angle = 80 * System.MathF.PI / 180;
		AssertNear(new Vector3(System.MathF.Sin(angle), 0, System.MathF.Cos(angle)), Turned(spinner.transform, 0, 0, 1));
		AssertNear(Vector3.up, Turned(self.transform, 1, 0, 0));
		AssertNear(new Vector3(0, 0, -1), Turned(world.transform, 1, 0, 0));
	}

	[Fact]
	public void AutoDestructShurikenGoesWhenItsSystemsAreDead()
	{
		// The test never adds a ParticleSystem to this object, yet it reads one below, so adding
		// the component supplies it.
		CFX_AutoDestructShuriken effect = new GameObject("Effect").AddComponent<CFX_AutoDestructShuriken>();
		GameObject child = new GameObject("Sparks");
		child.transform.parent = effect.transform;
		// The child's 2 s duration keeps the whole tree alive: it survives to 1.6 s and is gone by
		// 2.1 s. Overloaded == reports destroyed objects as null, and the child goes with its
		// parent.
		child.AddComponent<ParticleSystem>().duration = 2;
		effect.GetComponent<ParticleSystem>().Play(true);
		Engine.Run(1.6f);
		Assert.False(effect == null);
		Engine.Run(0.5f);
		Assert.True(effect == null && child == null);

		CFX_AutoDestructShuriken pooled = new GameObject("Pooled").AddComponent<CFX_AutoDestructShuriken>();
		// With OnlyDeactivate the object is hidden instead of destroyed, so it can be reactivated
		// and played again. The second run lasts past 0.6 s and ends by 1.1 s.
		pooled.OnlyDeactivate = true;
		pooled.GetComponent<ParticleSystem>().Play(true);
		Engine.Run(1.1f);
		Assert.False(pooled.gameObject.activeSelf);
		Assert.False(pooled == null);
		pooled.gameObject.SetActive(true);
		pooled.GetComponent<ParticleSystem>().Play(true);
		Engine.Run(0.6f);
		Assert.True(pooled.gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.False(pooled.gameObject.activeSelf);
	}

	[Fact]
	public void DestructWhenNoChildrenGoesOnceTheLastChildIsGone()
	{
		CFX_AutodestructWhenNoChildren effect = new GameObject("Effect").AddComponent<CFX_AutodestructWhenNoChildren>();
		GameObject child = new GameObject("Part");
		child.transform.parent = effect.transform;
		// While a child exists, the effect outlives half a second of frames.
		Engine.Run(0.5f);
		Assert.False(effect == null);
		Object.Destroy(child);
		// Two frames are run rather than one, leaving a frame after the child's removal for the
		// component to see it has no children.
		Engine.Run(2 * Time.deltaTime);
		Assert.True(effect == null);
	}

	[Fact]
	public void DemoMoversTravelAtSpeedAlongTheirDirection()
	{
		CFX_Demo_Translate forward = new GameObject("Forward").AddComponent<CFX_Demo_Translate>();
		CFX_Demo_RandomDirectionTranslate random = new GameObject("Random").AddComponent<CFX_Demo_RandomDirectionTranslate>();
		// With axis (1,1,1) the distance after 1 s is still 30, and the test expects every
		// component to be positive.
		random.axis = Vector3.one;
		CFX_Demo_RandomDirectionTranslate falling = new GameObject("Falling").AddComponent<CFX_Demo_RandomDirectionTranslate>();
		// A zero axis keeps baseDir as it is, so 1 s gives x = 30; gravity moves it to y = -9.81
		// in that second.
		falling.axis = Vector3.zero;
		falling.baseDir = new Vector3(1, 0, 0);
		falling.gravity = true;
		Engine.Run(1);
		AssertNear(new Vector3(0, 0, 30), forward.transform.position);
		Vector3 p = random.transform.position;
		Assert.Equal(30, System.MathF.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z), 2);
		Assert.True(p.x > 0 && p.y > 0 && p.z > 0);
		AssertNear(new Vector3(30, -9.81f, 0), falling.transform.position);
	}

	[Fact]
	public void DemoCameraCirclesItsCentreWhileRotating()
	{
		CFX_Demo_RotateCamera camera = new GameObject("Camera").AddComponent<CFX_Demo_RotateCamera>();
		camera.rotationCenter = new GameObject("Centre").transform;
		camera.rotationCenter.position = new Vector3(0, 0, 5);
		// The camera starts 10 units along +x from the centre. At 90°/s, one second turns that
		// offset about y to (0,0,-10), giving (0,0,-5).
		camera.transform.position = new Vector3(10, 0, 5);
		camera.speed = 90;
		Engine.Run(1);
		AssertNear(new Vector3(0, 0, -5), camera.transform.position);
		// rotating is static and so shared by every instance and test; the finally block restores
		// it even when an assertion throws.
		CFX_Demo_RotateCamera.rotating = false;
		try
		{
			Engine.Run(1);
			AssertNear(new Vector3(0, 0, -5), camera.transform.position);
		}
		finally
		{
			CFX_Demo_RotateCamera.rotating = true;
		}
	}

	[Fact]
	public void ShurikenThreadFixHoldsEmissionForOneFrameThenPlaysAll()
	{
		GameObject effect = new GameObject("Effect");
		ParticleSystem system = effect.AddComponent<ParticleSystem>();
		GameObject child = new GameObject("Sparks");
		child.transform.parent = effect.transform;
		ParticleSystem childSystem = child.AddComponent<ParticleSystem>();
		system.Play(true);
		// Play starts before the fix is added; after one frame the fix has left nothing alive.
		effect.AddComponent<CFX_ShurikenThreadFix>();
		Engine.Run(Time.deltaTime);
		Assert.False(system.IsAlive(true));
		// Both systems are stopped by hand, so playback in the next frame must come from the fix
		// and not from the earlier Play.
		system.Stop();
		childSystem.Stop();
		Engine.Run(Time.deltaTime);
		Assert.True(system.isPlaying && childSystem.isPlaying);
		Assert.True(system.IsAlive(false) && childSystem.IsAlive(false));
	}

	[Fact]
	public void InspectorHelpUnlockIsItsContextMenuItem()
	{
		CFX_InspectorHelp help = new GameObject("Help").AddComponent<CFX_InspectorHelp>();
		help.Locked = true;
		// Any method is found by its context menu label, including non-public ones. If no method
		// carries that label, Locked stays true and the test fails.
		foreach (MethodInfo method in typeof(CFX_InspectorHelp).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
			foreach (ContextMenu item in method.GetCustomAttributes<ContextMenu>())
				if (item.menuItem == "Unlock editing")
					method.Invoke(help, null);
		Assert.False(help.Locked);
	}
}
