using MIVEFEN.Other.Info;
using UnityEngine;

/// <summary>
/// The "Loader" scene: the loading screen with its bar, and the privacy policy window it shows
/// before the menu; both are children of the loader, which outlives the load of the menu.
/// </summary>
public static class LoaderScene
{
	public static void Register()
	{
		Player.RegisterScene("Loader", BuildScene);
	}

	static void BuildScene()
	{
		Loader loader = Build.Add<Loader>("Loader");
		Transform root = loader.transform;

		LoadingBar bar = Build.Add<LoadingBar>("LoadingBar", root);
		bar.tf = Build.Go("Bar", bar.transform).transform;
		bar.tf.localScale = new Vector3(3f, 0.1f, 1f);
		bar.tf.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "LoadingBar" };
		loader.bar = bar;

		GameObject privacyPolicy = Build.Go("PrivacyPolicy", root);
		privacyPolicy.SetActive(false);
		privacyPolicy.AddComponent<BoxCollider>();
		Build.Text("PrivacyPolicyText", privacyPolicy.transform, "PRIVACY POLICY - TAP TO ACCEPT");
		loader.privacyPolicy = privacyPolicy.AddComponent<PrivacyPolicy>();

		loader.permissionCheckManager = Build.Add<PermissionCheckManager>("PermissionCheckManager");
	}
}
