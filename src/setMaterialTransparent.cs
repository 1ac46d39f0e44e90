/*
 * Fades the object in each time it is enabled. It switches every renderer material to alpha
 * blending and sets alpha to 0 at once. After 0.5 s it fades alpha to 1 over 1 s, and when that
 * fade ends at 1.5 s it switches the materials back to opaque.
 */
using UnityEngine;

public class setMaterialTransparent : MonoBehaviour {
	void Start () {
	
	}

	void OnEnable () {
		startTransparent();
		Invoke("showMesh",0.5f);
	}

	void showMesh(){
		Invoke("setMaterialOpaque",1f);
		iTween.FadeTo(gameObject, 1, 1);
		
	}

	//Function to set Material Transparent
	void startTransparent(){
		setMatTransparent ();
		iTween.FadeTo(gameObject, 0, 0);
		  
	}

	void setMatTransparent(){
		foreach(Material mat in GetComponent<Renderer>().materials) {
			mat.SetFloat("_Mode", 2);
			mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
			mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
			mat.SetInt("_ZWrite", 0);
			mat.DisableKeyword("_ALPHATEST_ON");
			mat.EnableKeyword("_ALPHABLEND_ON");
			mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
			// 3000 is the transparent render queue; setMaterialOpaque sets -1 so each material
			// goes back to its shader's own queue.
			mat.renderQueue = 3000;
		}
	}

	//Function to Set Material Opaque
	void setMaterialOpaque(){
		foreach(Material mat in GetComponent<Renderer>().materials) {
			mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
			mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
			mat.SetInt("_ZWrite", 1);
			mat.DisableKeyword("_ALPHATEST_ON");
			mat.DisableKeyword("_ALPHABLEND_ON");
			mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
			mat.renderQueue = -1;
		}
	}
	
	void Update () {
	
	}
}
