/*
 * Replaces a Text's mesh with nine shadow layers under the glyphs: one at effectDistance and eight
 * shifted by blurSpread in each direction. Each layer gets a quarter of the effect colour's alpha,
 * so the overlaps read as blur. With onlyInitialCharactersDropShadow, only the last six vertices
 * per visible character are shadowed, and the full original stream is drawn on top.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

[RequireComponent (typeof(UnityEngine.UI.Text))]
[AddComponentMenu("UI/ToJ Effects/Soft Shadow", 3)]

//A version of UnityEngine.UI.Shadow that applies several blurred shadow layers.
//This version also allows different distances for x and y values of shadow.
public class SoftShadow : UnityEngine.UI.Shadow
{
	[SerializeField]
	private float m_BlurSpread = 1;

	[SerializeField]
    private bool m_OnlyInitialCharactersDropShadow = true;

	protected SoftShadow () {}

	public float blurSpread
	{
		get
		{
			return m_BlurSpread;
		}
		set
		{
			m_BlurSpread = value;
			if (graphic != null)
				graphic.SetVerticesDirty();
		}
	}

	public bool onlyInitialCharactersDropShadow {
    	get {
            return m_OnlyInitialCharactersDropShadow;
        }
        set {
            m_OnlyInitialCharactersDropShadow = value;
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

	public override void ModifyMesh (VertexHelper vh)
	{
		if (!IsActive ())
			return;

		var verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);

		var neededCapacity = verts.Count;

		var text = this.GetComponent<UnityEngine.UI.Text>();

		var verticesToShade = new List<UIVertex>();

		if(onlyInitialCharactersDropShadow){
			try{
				var characterCountTotal = text.cachedTextGenerator.characterCountVisible;
				// Six vertices per visible character in the triangle stream, so 10 characters take
				// the last 60. If the count does not fit, GetRange throws, nothing is shadowed,
				// and only the original text is drawn.
				verticesToShade = verts.GetRange(neededCapacity - characterCountTotal*6, characterCountTotal*6);
			}
			catch(System.ArgumentOutOfRangeException){
			}
		} else{
			verticesToShade = verts;
		}

		var effectColor = base.effectColor;
		effectColor.a /= 4;

		var start = 0;
		var end = verticesToShade.Count;

		// Each call shades the block from start to end and appends an unshaded copy. Moving start
		// to the old end and end to the new Count steps one block per layer, leaving the last
		// block unshaded.
		ApplyShadowZeroAlloc(verticesToShade, effectColor, start, verticesToShade.Count, base.effectDistance.x, base.effectDistance.y);

		// inner "blur" shadows
		for (int x = -1; x <= 1; x++) {
			for (int y = -1; y <= 1; y++) {
				// the center layer is the main shadow, already drawn above
				if(x == 0 && y == 0){
					continue;
				}

				start = end;
				end = verticesToShade.Count;
				ApplyShadowZeroAlloc(verticesToShade, effectColor, start, verticesToShade.Count, base.effectDistance.x+x*blurSpread, base.effectDistance.y+y*blurSpread);
			}
		}

		if(onlyInitialCharactersDropShadow){
			try{
				// Drops the trailing unshaded copy of the shadowed vertices, then appends the full
				// original stream so the text draws over its shadows.
				verticesToShade.RemoveRange(verticesToShade.Count-text.cachedTextGenerator.characterCountVisible*6, text.cachedTextGenerator.characterCountVisible*6);
			}
			catch(System.ArgumentOutOfRangeException){
			}
			verticesToShade.AddRange(verts);
		}

		// For the Fancy Text shader, uv1 is zeroed on every shadow vertex, which is everything
		// before the last neededCapacity vertices.
		if(text.material.shader == Shader.Find("Text Effects/Fancy Text")){
			for (int i = 0; i < verticesToShade.Count-neededCapacity; i++) {
				UIVertex uiVertex = verticesToShade[i];
				uiVertex.uv1 = new Vector2(0, 0);
				verticesToShade[i] = uiVertex;
			}
		}
		vh.Clear();
		vh.AddUIVertexTriangleStream(verticesToShade);
	}
}
