/*
 * Reveals or hides a sprite in horizontal bands of rows. OnEnable copies the sprite's texture into
 * a new ARGB32 texture, made fully transparent unless WantToEmpty is set, and swaps in a sprite
 * built on that copy; maskedTexture is the copy and originalSpriteTexture the source. Each step
 * copies one band of jump rows from the source: Pixel runs as a coroutine that fills bottom to top
 * one band per frame, PixelrReverse clears top down, and PixelbyPixel and PixelbyPixelReverse move
 * one band per call using cursor. The source texture must be readable for GetPixels.
 */
using System.Collections;
using UnityEngine;

public class ShowPixels : MonoBehaviour
{
	public int constIncrement = 5;

	private Sprite originalSprite;

	private Texture2D originalSpriteTexture;

	private Texture2D originalTextureDummy;

	private Texture2D maskedTexture;

	private Color[] colorPixel;

	private float jump;

	private float cursor;

	public bool WantToEmpty;

	private void Awake()
	{
	}

	private void OnEnable()
	{
		if (!this.WantToEmpty)
		{
			this.CreateDummySprite();
		}
		else
		{
			this.CreateDummySpriteWithSprite();
			// Reverse stepping starts at the top; otherwise cursor keeps its earlier value, 0 at
			// first, where PixelbyPixel starts.
			this.cursor = this.maskedTexture.height;
		}
		// The integer division happens before the result is stored as a float: a height of 256
		// with 5 gives 51 rows per band.
		this.jump = this.maskedTexture.height / this.constIncrement;
	}

	public void CreateDummySprite()
	{
		this.originalSprite = base.GetComponent<SpriteRenderer>().sprite;
		this.originalSpriteTexture = this.originalSprite.texture;
		int width = this.originalSpriteTexture.width;
		int height = this.originalSpriteTexture.height;
		this.originalTextureDummy = new Texture2D(width, height, TextureFormat.ARGB32, false);
		Color[] pixels = this.originalSprite.texture.GetPixels(0, 0, width, height);
		for (int i = 0; i < pixels.Length; i++)
		{
			// Only alpha is cleared, so the colours stay and the bands can be made visible by
			// copying from the source.
			pixels[i].a = 0f;
		}
		this.originalTextureDummy.SetPixels(pixels);
		this.originalTextureDummy.Apply();
		// The replacement uses the original sprite's rect, a centre pivot and 100 pixels per unit.
		base.GetComponent<SpriteRenderer>().sprite = Sprite.Create(this.originalTextureDummy, this.originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);
		this.maskedTexture = base.GetComponent<SpriteRenderer>().sprite.texture;
	}

	public void CreateDummySpriteWithSprite()
	{
		this.originalSprite = base.GetComponent<SpriteRenderer>().sprite;
		this.originalSpriteTexture = this.originalSprite.texture;
		int width = this.originalSpriteTexture.width;
		int height = this.originalSpriteTexture.height;
		this.originalTextureDummy = new Texture2D(width, height, TextureFormat.ARGB32, false);
		Color[] pixels = this.originalSprite.texture.GetPixels(0, 0, width, height);
		this.originalTextureDummy.SetPixels(pixels);
		this.originalTextureDummy.Apply();
		base.GetComponent<SpriteRenderer>().sprite = Sprite.Create(this.originalTextureDummy, this.originalSprite.rect, new Vector2(0.5f, 0.5f), 100f);
		this.maskedTexture = base.GetComponent<SpriteRenderer>().sprite.texture;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void LoadDumySpriteAndFiiling()
	{
		this.CreateDummySprite();
		this.StartFiling();
	}

	public void StartFiling()
	{
		base.StartCoroutine(this.Pixel());
	}

	public IEnumerator Pixel()
	{
		float row = 0f;
		while (row < this.maskedTexture.height)
		{
			// The last band stops at the top row when the height is not a multiple of jump.
			this.colorPixel = this.originalSpriteTexture.GetPixels(0, (int)row, this.maskedTexture.width, Mathf.Min((int)this.jump, this.maskedTexture.height - (int)row));
			this.maskedTexture.SetPixels(0, (int)row, this.maskedTexture.width, Mathf.Min((int)this.jump, this.maskedTexture.height - (int)row), this.colorPixel);
			this.maskedTexture.Apply();
			yield return null;
			row += this.jump;
		}
		base.StopCoroutine(this.Pixel());
		yield break;
	}

	public IEnumerator PixelrReverse()
	{
		// Each frame clears the jump rows below j by copying them from the source with alpha 0: a
		// height of 256 and a jump of 51 clear rows 255 to 205 first.
		float j = this.maskedTexture.height;
		while (j > 0f)
		{
			// The band is the jump rows below j, down to row 0.
			for (int i = (int)j - 1; i >= 0 && i >= j - this.jump; i--)
			{
				this.colorPixel = this.originalSpriteTexture.GetPixels(0, i, this.maskedTexture.width, 1);
				for (int k = 0; k < this.colorPixel.Length; k++)
				{
					this.colorPixel[k].a = 0f;
				}
				this.maskedTexture.SetPixels(0, i, this.maskedTexture.width, 1, this.colorPixel);
			}
			this.maskedTexture.Apply();
			yield return null;
			j -= this.jump;
		}
		yield break;
	}

	public void PixelbyPixel()
	{
		// Copies rows cursor to cursor + jump - 1, skipping any at or past the top, then advances
		// cursor by one band per call.
		if (this.cursor <= this.maskedTexture.height)
		{
			for (int x = (int)this.cursor; x < this.jump + this.cursor; x++)
			{
				if (x < this.maskedTexture.height)
				{
					this.colorPixel = this.originalSpriteTexture.GetPixels(0, x, this.maskedTexture.width, 1);
					this.maskedTexture.SetPixels(0, x, this.maskedTexture.width, 1, this.colorPixel);
				}
			}
			this.maskedTexture.Apply();
			this.cursor += this.jump;
		}
	}

	public void PixelbyPixelReverse()
	{
		// Clears the band just below cursor and moves cursor down; it stops once cursor is 5 or
		// less.
		if (this.cursor > 5f)
		{
			for (float j = this.cursor - 1f; j >= this.cursor - this.jump; j -= 1f)
			{
				this.colorPixel = this.originalSpriteTexture.GetPixels(0, (int)j, this.maskedTexture.width, 1);
				for (int y = 0; y < this.colorPixel.Length; y++)
				{
					this.colorPixel[y].a = 0f;
				}
				this.maskedTexture.SetPixels(0, (int)j, this.maskedTexture.width, 1, this.colorPixel);
			}
			this.maskedTexture.Apply();
			this.cursor -= this.jump;
		}
	}
}
