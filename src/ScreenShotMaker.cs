using UnityEngine;

/// <summary>
/// Holds the most recent capture as PNG bytes in static fields, so they live for the whole app
/// session.
/// </summary>
public static class ScreenShotMaker
{
	// last taken screenshot 
	private static byte[] lastScreenShotBytes;
	private static byte[] originalLastScreenShotBytes;
	private static Texture2D currentWaterMark;

	/// <summary>
	/// Gets the last screeen shot taken - raw bytes of a .png file
	/// </summary>
	/// <value>The last taken screen shot.</value>
	public static byte[] getLastScreenShotBytes
	{
		get
		{
			return lastScreenShotBytes;
		}
	}

	/// <summary>
	/// Makes the screen shot.
	/// </summary>
	/// <returns>The raw bytes of a .png file</returns>
	public static byte[] MakeScreenShot()
	{
		int width = Screen.width;
		int height = Screen.height;

		// The texture is square, width by width, so only the top width-sized band of the screen is
		// captured; e.g. 720x1280 reads rows 560..1280.
		Texture2D screenShot = new Texture2D(width, width);
		screenShot.ReadPixels(new Rect(0, height - width, width, width), 0, 0);
		screenShot.Apply();

		// The original keeps the plain picture; the shared one gets the watermark frame.
		originalLastScreenShotBytes = screenShot.EncodeToPNG();

		lastScreenShotBytes = MergeTextures(screenShot, getWaterMark);
		Object.Destroy(screenShot);

		return lastScreenShotBytes;
	}

	public static Texture2D getWaterMark
	{
		get
		{
			// Loaded from Resources once and then cached; the implicit bool check also reloads it
			// if the texture was destroyed.
			if(!currentWaterMark)
			{
				currentWaterMark = Resources.Load("GUI/photo_frame_5", typeof(Texture2D)) as Texture2D;
			}

			return currentWaterMark;
		}
	}

	private static byte[] MergeTextures(Texture2D background, Texture2D watermark)
	{
		Texture2D texture = new Texture2D(background.width, background.height);

		// The watermark is fitted to the picture's width, shrunk or grown.
		float scale = (float)background.width / watermark.width;

		watermark = ResizeTexture(watermark, true, scale);

		texture.SetPixels(background.GetPixels());

		int width_correct = background.width - watermark.width;
		int height_correct = background.height - watermark.height;


		for(int x = 0; x < background.width; x++)
		{
			for(int y = 0; y < background.height; y++)
			{
				Color mark_color = new Color(0,0,0,0);
			
				// The watermark is anchored to the top-right corner, since Unity texture
				// coordinates start at the bottom-left, and is read at its own coordinates.
				if(x >= width_correct && y >= height_correct)
				{
					Color mark = watermark.GetPixel(x - width_correct, y - height_correct);
					mark_color = mark * mark.a;
				}
				// Premultiplied-alpha "over" blend: background weight is 1 minus the mark's alpha.
				Color background_color = background.GetPixel(x, y) * (1 - mark_color.a);

				Color mixedPixel = background_color + mark_color;

				texture.SetPixel(x, y, mixedPixel);

			}
		}

		texture.Apply();

		// The merged picture and the resized mark are needed only for these bytes.
		byte[] merged = texture.EncodeToPNG();
		Object.Destroy(texture);
		Object.Destroy(watermark);
		return merged;
	}

	/// <summary>
	/// Returns a new RGBA32 texture without mipmaps, sized by pScale on both axes; e.g. 512x256 at
	/// 0.5 becomes 256x128.
	/// </summary>
	public static Texture2D ResizeTexture(Texture2D pSource, bool useNearestFilter, float pScale)
	{
		//*** Variables
		int i;

		//*** Get All the source pixels
		Color[] aSourceColor = pSource.GetPixels(0);
		Vector2 vSourceSize = new Vector2(pSource.width, pSource.height);

		//*** Calculate New Size
		float xWidth = Mathf.RoundToInt(pSource.width * pScale);
		float xHeight  = Mathf.RoundToInt(pSource.height * pScale);

		//*** Make New
		Texture2D oNewTex = new Texture2D((int)xWidth, (int)xHeight, TextureFormat.RGBA32, false);

		//*** Make destination array
		int xLength = (int)xWidth * (int)xHeight;
		Color[] aColor  = new Color[xLength];

		Vector2 vPixelSize = new Vector2(vSourceSize.x / xWidth, vSourceSize.y / xHeight);

		//*** Loop through destination pixels and process
		Vector2 vCenter = new Vector2();
		for(i = 0; i < xLength; i++)
		{
			//*** Figure out x&y
			float xX = i % xWidth;
			// Destination pixels are walked row by row, so i maps to column i % width and row i /
			// width.
			float xY = Mathf.Floor(i / xWidth);

			//*** Calculate Center
			vCenter.x = (xX / xWidth) * vSourceSize.x;
			vCenter.y = (xY / xHeight) * vSourceSize.y;

			//*** Do Based on mode
			//*** Nearest neighbour (testing)
			if(useNearestFilter)
			{
				//*** Nearest neighbour (testing)
				// The source pixel that holds the point; rounding could reach one past the last
				// pixel when the texture is enlarged.
				vCenter.x = Mathf.Floor(vCenter.x);
				vCenter.y = Mathf.Floor(vCenter.y);


				//*** Calculate source index
				int xSourceIndex = (int)((vCenter.y * vSourceSize.x) + vCenter.x);

				//*** Copy Pixel
				aColor[i] = aSourceColor[xSourceIndex];
			}

			//*** Box Filter
			else
			{
				// Calculate the bounds
				int startX = (int)Mathf.Max(Mathf.Floor(vCenter.x - (vPixelSize.x * 0.5f)), 0);
				int endX = (int)Mathf.Min(Mathf.Ceil(vCenter.x + (vPixelSize.x * 0.5f)), vSourceSize.x);

				int startY = (int)Mathf.Max(Mathf.Floor(vCenter.y - (vPixelSize.y * 0.5f)), 0);
				int endY = (int)Mathf.Min(Mathf.Ceil(vCenter.y + (vPixelSize.y * 0.5f)), vSourceSize.y);

				// Naive box filter
				Vector4 vBlended = new Vector4();
				Color oTemp = new Color();
				float xPixelCount = 0;
				for(int y = startY; y < endY; y++)
				{
					for(int x = startX; x < endX; x++)
					{
						oTemp += aSourceColor[(int)((y * vSourceSize.x) + x)];
						xPixelCount += 1;
					}
				}

				// Averages every source pixel the destination pixel's footprint covers, clamped to
				// the source bounds.
				aColor[i] = oTemp / xPixelCount;
			}
		}

		//*** Set Pixels
		oNewTex.SetPixels(aColor);
		oNewTex.Apply();

		//*** Return
		return oNewTex;
	}
}
