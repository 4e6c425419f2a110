// The Option scene, as its Unity scene file would hold it.
using UnityEngine;

public static partial class Build
{
	static void Option()
	{
		OptionManager option = Add<OptionManager>(Obj("OptionManager"));
		LangText("title", null, 0.45f, 0.9f, "Options", "设置");
		// The manager draws the buttons' textures itself (refleshBut), by language.
		option.butSound = Gui("butSound", null, 0.5f, 0.7f, 0.25f, 0.1f);
		option.butMusic = Gui("butMusic", null, 0.5f, 0.55f, 0.25f, 0.1f);
		option.butLanguage = Gui("butLanguage", null, 0.5f, 0.4f, 0.25f, 0.1f);
		option.butexit = Gui("butexit", null, 0.5f, 0.2f, 0.25f, 0.1f);
		option.picEnable = Texs("picEnable0", "picEnable1");
		option.picDisable = Texs("picDisable0", "picDisable1");
		option.picLanguage = Texs("picLanguage0", "picLanguage1");
	}
}
