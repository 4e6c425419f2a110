// The Test scene, as its Unity scene file would hold it.
using UnityEngine;

public static partial class Build
{
	static void Test()
	{
	}
}
