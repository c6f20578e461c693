/*
 * Extension helpers that turn raw TSV cell strings into bools, ints, floats and enums, read ints
 * from a row by key, group a table's rows by a chosen key and clear a Transform's children. The
 * numeric parsers return 0 instead of throwing, while ToEnum throws on bad input.
 */
using System;
using System.Collections.Generic;
using MIVEFEN.GoogleDriveAccess;
using UnityEngine;
using System.Globalization;

namespace Data.Utils
{
  public static class DataLoaderUtils
  {
    static NumberFormatInfo floatFormatInfo;//Comma
    static NumberFormatInfo altFloatFormatInfo;//Dot
    /// <summary>
    /// InvariantInfo is read-only, so each format is a clone whose decimal separator can then be
    /// changed.
    /// </summary>
    static DataLoaderUtils(){
      floatFormatInfo = (NumberFormatInfo) NumberFormatInfo.InvariantInfo.Clone();
      floatFormatInfo.NumberDecimalSeparator = ",";

      altFloatFormatInfo = (NumberFormatInfo) NumberFormatInfo.InvariantInfo.Clone();
      altFloatFormatInfo.NumberDecimalSeparator = ".";
    }

    public static bool ToBool(this string rawString){
      // Only the exact text "1" is true; "true", "01", empty or null all give false.
      return rawString=="1";
    }

    public static int ToInt (this string rawString)
    {
      int r;
      return Int32.TryParse (rawString, out r) ? r : 0;
    }

    public static int GetInt(this TSVData.Row row, string key){
      string rawInt;
      // A missing key and an unparsable cell both yield 0, so the two cases cannot be told apart.
      return row.TryGetValue (key, out rawInt) ? rawInt.ToInt() : 0;
    }

    public static float ToFloat (this string rawString)
    {
      float r;

      // Tries the comma decimal separator first and falls back to the dot one, so values written
      // with either separator parse; text that neither accepts gives 0f.
      return Single.TryParse (rawString,
        NumberStyles.Any,
        floatFormatInfo,
        out r)
          ? r
          : Single.TryParse (rawString, NumberStyles.Any, altFloatFormatInfo, out r) ? r : 0f;
    }

    public static T ToEnum<T>(this string rawString){
      // Enum.Parse is case-sensitive here and throws on an unknown name or null.
      return (T)Enum.Parse (typeof(T), rawString);
    }

    public static void DestroyAllChildren (this Transform transform)
    {
      // Walks backwards because DestroyImmediate removes a child at once and would shift the
      // indexes still to visit; Destroy is only allowed in play mode.
      for (int i = transform.childCount - 1; i >= 0; i--) {
        if (Application.isPlaying) {
          GameObject.Destroy (transform.GetChild (i).gameObject);
        } else {
          GameObject.DestroyImmediate (transform.GetChild (i).gameObject);
        }
      }
    }

		//similar to Select but a dictionary
		public static Dictionary<T, List<TSVData.Row>> GetGroupedRows<T>(this TSVData tsvData, Func<TSVData.Row, T> keySelector)
    {
			Dictionary<T, List<TSVData.Row>> groupedDictionary = new Dictionary<T, List<TSVData.Row>>();
      // Each key's list keeps rows in table order, so Value[0] is the first row seen for that key.
      for (int i = 0; i < tsvData.Count; i++) {
        TSVData.Row row = tsvData [i];
				List<TSVData.Row> group;
        T key = keySelector (row);
        if (!groupedDictionary.TryGetValue (key, out group)) {
					group = new List<TSVData.Row> ();
          groupedDictionary.Add (key, group);
        }
        group.Add (row);
      }
      return groupedDictionary;
    }
  }

}
