/*
 * Coroutine that downloads an image with WWW and, once the request is done, sets it on a UI Image
 * as a sprite centred on its pivot.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;

public static class Tools {
	public static IEnumerator LoadImage(string url, Image img) {
		WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return www;
        }

        Texture2D texture = www.texture;
        // The rect spans the whole texture, and pivot (0.5, 0.5) centres the sprite.
        Sprite sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

		img.sprite = sp;
	}
}
