// The Menu scene, as its Unity scene file would hold it.
using UnityEngine;

public static partial class Build
{
	static void Menu()
	{
		MenuManager menu = Add<MenuManager>(Obj("MenuManager"));
		LangText("title", null, 0.4f, 0.9f, "Side Shooter", "横版射击");
		// The word buttons in the middle, the sign-in ones left, the sharing ones right (out of view in language 1).
		menu.butStart = Button("butStart", null, 0.5f, 0.62f, 0.25f, 0.1f, true).guiTexture;
		menu.butOption = Button("butOption", null, 0.5f, 0.48f, 0.25f, 0.1f, true).guiTexture;
		menu.butCredit = Button("butCredit", null, 0.5f, 0.34f, 0.25f, 0.1f, true).guiTexture;
		menu.butExit = Button("butExit", null, 0.5f, 0.2f, 0.25f, 0.1f, true).guiTexture;
		menu.butLeader = Button("butLeader", null, 0.1f, 0.6f, 0.1f, 0.12f).guiTexture;
		menu.butAchv = Button("butAchv", null, 0.1f, 0.45f, 0.1f, 0.12f).guiTexture;
		menu.butShare = Button("Share", null, 0.1f, 0.3f, 0.1f, 0.12f).guiTexture;
		menu.butService = Button("Service", null, 0.1f, 0.15f, 0.1f, 0.12f).guiTexture;
		menu.butFB = Button("butFB", null, 0.9f, 0.6f, 0.1f, 0.12f).guiTexture;
		menu.butTwitter = Button("butTwitter", null, 0.9f, 0.45f, 0.1f, 0.12f).guiTexture;
		menu.butMail = Button("butMail", null, 0.9f, 0.3f, 0.1f, 0.12f).guiTexture;
		Add<GFWSuck>(menu.butFB.gameObject);
		Add<GFWSuck>(menu.butTwitter.gameObject);
		// Pages shown over the menu: while one is up the manager reads a press as "next", not as a button.
		menu.pageCredit = Gui("pageCredit", null, 0.5f, 0.5f, 1, 1).gameObject;
		menu.pageCredit.SetActive(false);
		menu.openingStupid = Group("openingStupid", null, false);
		Gui("openingPage", menu.openingStupid.transform, 0.5f, 0.5f, 1, 1);
		GUITexture tap = Gui("openingTap", menu.openingStupid.transform, 0.5f, 0.1f, 0.3f, 0.08f);
		Add<FlashGui>(tap.gameObject).myGUI = tap;
	}
}
