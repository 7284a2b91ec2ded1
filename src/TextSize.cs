/*
 * Measures how wide a string would render on a TextMesh. Each character is rendered alone and its
 * bounds width is cached in a Hashtable. The mesh's previous text is put back after each
 * measurement. The constructor seeds the cache with 'a' and with the space.
 */
using UnityEngine;
using System.Collections;

public class TextSize {

	Hashtable dict;
	TextMesh textMesh;
	Renderer renderer;

	public TextSize(TextMesh tm) {
		textMesh = tm;
		renderer = tm.renderer;
		dict = new Hashtable();
		getSpace();
	}

	private void getSpace() {
		string str = textMesh.text;

		textMesh.text = "a";
		float wSize, wSizeSpace;

		wSize = renderer.bounds.size.x;
		textMesh.text = "a a";
		// The space width is "a a" minus two single 'a' widths. For example, 'a' = 0.5 and "a a" =
		// 1.3 gives a space of 0.3.
		wSizeSpace = renderer.bounds.size.x - (2*wSize);

		dict.Add(' ', wSizeSpace);
		dict.Add('a', wSize);

		textMesh.text = str;
	}

	public float getTextWidth(string s) {
		char[] vec = s.ToCharArray();
		float width = 0;

		char c;
		string recoverStr = textMesh.text;

		// The total is the sum of single-character widths, and each new character costs one extra
		// render before it is cached.
		for(int i = 0; i < vec.Length; i ++) {
			c = vec[i];

			if(dict.ContainsKey(c)) {
				width += (float)dict[c];
			} else {
				//==== colocando o char na string para recuperar a largura
				textMesh.text = "" + c;

				//==== pegando a largura do caracter
				float charSize = renderer.bounds.size.x;

				//==== persistindo no dicionario
				dict.Add(c, charSize);

				width += charSize;
			}
		}

		//===== recudando a string anterior
		textMesh.text = recoverStr;

		return width;
	}

	public float width {
		get {
			return getTextWidth(textMesh.text);
		}
	}
	
	public float height {
		get {
			// The height reflects whatever text the mesh shows at the moment.
			return renderer.bounds.size.y;
		}
	}
}
