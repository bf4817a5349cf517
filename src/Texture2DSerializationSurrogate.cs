/*
 * Lets a .NET formatter store a Texture2D as encoded image bytes under the type's full name and
 * rebuild it from them. A name ending in .jpg saves as JPEG at quality 100; any other name saves
 * as PNG.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

public class Texture2DSerializationSurrogate : ISerializationSurrogate
{

	// Method called to serialize a Texture2D object
	public void GetObjectData(System.Object obj,
							  SerializationInfo info, StreamingContext context)
	{

		Texture2D texture = (Texture2D)obj;

		if (texture.name.EndsWith(".jpg"))
		{
			info.AddValue(info.FullTypeName, texture.EncodeToJPG(100));
		}
		else if (texture.name.EndsWith(".png"))
		{
			info.AddValue(info.FullTypeName, texture.EncodeToPNG());
		}
		else
		{
			info.AddValue(info.FullTypeName, texture.EncodeToPNG());
		}

	}

	// Method called to deserialize a Texture2D object
	public System.Object SetObjectData(System.Object obj, SerializationInfo info,
									   StreamingContext context, ISurrogateSelector selector)
	{

		Texture2D result = new Texture2D(2, 2);
		// LoadImage resizes the 2x2 placeholder to the stored image's size.
		result.LoadImage((byte[])info.GetValue(info.FullTypeName, typeof(byte[])));
		return result;

	}
}
