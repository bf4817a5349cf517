/*
 * Reads ParseObject fields with a per-platform override: the key with the OS prefix is tried
 * first, and the plain key is the fallback. The list variant uses that lookup and casts each
 * element to the requested type.
 */
using System;
using Parse;
using System.Collections.Generic;
using UnityEngine;

namespace AlleTro
{
	public class CrossPromotionsUtils
	{
		public const string OS_PREFIX_KEY = "android";

		public static T GetOsParseField<T>(string key, ParseObject parseObject)
		{
            T defaultValue = default(T);
            T field = defaultValue;
			parseObject.TryGetValue(OS_PREFIX_KEY + key, out field);
			//if value is empty or null take this type of text
            if (field == null || field.Equals(defaultValue))
			{
				// A prefixed value that is null or equals default(T), such as 0 or false, also
				// falls back to the plain key.
				parseObject.TryGetValue( key, out field);
			}
			return field;
		}
		public static List<T> GetOsParseFieldList<T>(string key, ParseObject parseObject)
		{
			List<object> parseList = GetOsParseField<List<object>>(key, parseObject);
			if (parseList != null)
			{
				try
				{
					List <T>returnList = new List<T>();
					foreach (object parseItem in parseList)
					{
						returnList.Add((T)parseItem);
					}
					return returnList;
				}
				catch (Exception)
				{
					// One element of the wrong type voids the whole list: the error is logged and
					// null is returned.
					Debug.LogError("The promotion field list " + key + " is not of the requested type");
				}
			}
			return null;
		}
	}
}
