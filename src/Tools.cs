/*
 * Provides a coroutine that downloads an image with WWW and waits until it finishes. It then
 * builds a centre-pivoted sprite from the texture into the given Image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public static class Tools {
	public static IEnumerator LoadImage (string url, Image img){
		WWW www = new WWW(url);
		while(!www.isDone){
			yield return www;
		} 
		
		Texture2D texture = www.texture;
		www.Dispose();
		img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}
}
