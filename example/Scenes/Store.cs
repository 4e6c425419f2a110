// The Store scene, as its Unity scene file would hold it.
using UnityEngine;

public static partial class Build
{
	static void Store()
	{
		IAPManager iap = Add<IAPManager>(Obj("IAPManager"));
		// Three pages (cash, gem, packages): the last strip slot is 2.
		iap.gunIconScrollLength = 2;

		// The page strip on the left, with an icon a page, and the buttons that stay on every page.
		Transform but = (iap.iapButGroup = Group("iapButGroup")).transform;
		iap.gunIconZone = Gui("gunIconZone", but, 0.15f, 0.5f, 0.24f, 0.9f);
		string[] pages = { "cash", "gem", "package" };
		for (int i = 0; i < pages.Length; i++)
		{
			GUITexture icon = Gui("iapIcon" + i, but, 0.15f, 0.3f + 0.2f * i, 0.2f, 0.15f, "iapIcon_" + pages[i]);
			Anim(icon.gameObject, "IapIconScroll");
			Add<IAPIcon>(icon.gameObject).myindex = i;
		}
		iap.reStoreBut = Button("reStoreBut", but, 0.5f, 0.08f, 0.14f, 0.09f).guiTexture;
		iap.quitBut = Button("quitBut", but, 0.93f, 0.92f, 0.1f, 0.1f).guiTexture;

		iap.moneyText = Text("moneyText", null, 0.5f, 0.97f);
		iap.gemText = Text("gemText", null, 0.72f, 0.97f);

		// A page a row, three offers each.
		iap.iapPageGroup = new GameObject[pages.Length];
		GUITexture[][] offers = new GUITexture[pages.Length][];
		string[] fields = { "buyCashBut", "buyGemBut", "buyPackageBut" };
		for (int p = 0; p < pages.Length; p++)
		{
			Transform page = (iap.iapPageGroup[p] = Group("iapPageGroup" + p)).transform;
			offers[p] = new GUITexture[3];
			for (int i = 0; i < 3; i++) offers[p][i] = Button(fields[p] + i, page, 0.42f + 0.2f * i, 0.72f - 0.2f * p, 0.16f, 0.14f).guiTexture;
		}
		iap.buyCashBut = offers[0];
		iap.buyGemBut = offers[1];
		iap.buyPackageBut = offers[2];

		// The wait panel a purchase or a restore shows; a tap closes it.
		iap.waitGroup = Group("waitGroup");
		iap.waitPanel = Gui("waitPanel", iap.waitGroup.transform, 0.75f, 0.12f, 0.3f, 0.12f);
		iap.buyText = Text("buyText", iap.waitGroup.transform, 0.62f, 0.15f);
		iap.waitGroup.SetActive(false);
	}
}
