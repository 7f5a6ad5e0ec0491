/*
 * After the camera renders, draws a full-screen quad with a material that writes only alpha, set
 * to 1, so the render texture's alpha channel is reset to opaque.
 */
using UnityEngine;

public class CameraResettingAlphaChannel : MonoBehaviour
{
	/// Provides a shader lab shader to alpha override in our camera's rendertexture
	
	public Material mat;

	void Start()
	{
	    
	}

	void Update()
	{
	    
	}
	
	void OnPostRender()
	{
		// When no material is assigned, it is built once from inline ShaderLab on first use, and
		// HideAndDontSave keeps it and its shader hidden and unsaved.
		if(!mat)
		{
			mat = new Material( "Shader \"Hidden/Alpha\" {" +
				"SubShader {" +
				"    Pass {" +
				"        ZTest Always Cull Off ZWrite Off" +
				"        ColorMask A" +
				"        Color (1,1,1,1)" +
				"    }" +
				"}" +
				"}" );
			mat.shader.hideFlags = HideFlags.HideAndDontSave;
			mat.hideFlags = HideFlags.HideAndDontSave;    
		}
		
		GL.PushMatrix ();
		// Orthographic 0..1 coordinates make the quad from (0,0) to (1,1) cover the whole
		// viewport.
		GL.LoadOrtho();
		
		for (int i = 0; i < mat.passCount; ++i)
		{
			mat.SetPass (i);
			GL.Begin( GL.QUADS );
			GL.Vertex3( 0, 0, 0.1f );
			GL.Vertex3( 1, 0, 0.1f );
			GL.Vertex3( 1, 1, 0.1f );
			GL.Vertex3( 0, 1, 0.1f );
			GL.End();
		}
		GL.PopMatrix ();   
	}
}
