// The Test scene, as its Unity scene file would hold it: the developer's test screen.
using UnityEngine;

public static partial class Build
{
	static void Test()
	{
		// Both draw their own GUI buttons at the top left, in the code's rects.
		Add<XML>(Obj("XML")).myData = new UserData[10];
		Add<TapToContinue>(Obj("TapToContinue"));
		RandomTest random = Add<RandomTest>(Obj("RandomTest"));
		random.min = 0;
		random.max = 10;
		Add<YieldTest>(Text("YieldTest", null, 0.6f, 0.9f, "Yield test").gameObject);
		Add<DirTest>(Obj("DirTest", null, 2, 0, 0)).dir = Vector3.up;
		Add<TestRigidbody>(Obj("TestRigidbody", null, -2, 0, 0));
		GameObject anim = Obj("AnimationTest", null, 0, 2, 0);
		Anim(anim, "test");
		Add<AnimationTest>(anim).animationTime = 0.5f;
		AnimControl control = Add<AnimControl>(Obj("AnimControl", null, 0, -2, 0));
		control.shentiTF = Obj("shenti", control.transform).transform;
		control.geboTF = Obj("gebo", control.transform).transform;
		control.shentiAnimName = "walk";
		control.geboAnimName = "aim";
		Anim(control.shentiTF.gameObject, "walk");
		Anim(control.geboTF.gameObject, "aim");
		Add<Array>(Obj("Array"));
		Add<test>(Obj("test")).str = "test";
		Add<FireTestTrigger>(Obj("FireTestTrigger"));
	}
}
