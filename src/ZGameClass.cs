using UnityEngine;

public class ZGameClass : MonoBehaviour {

    /// <summary>
    /// Cached string of one-character flags per player item; empty means it is not yet loaded from
    /// PlayerPrefs.
    /// </summary>
    public static string shop_Player = string.Empty;

    /// <summary>
    /// 获取对应下标 name 的 ios 商品状态
    /// </summary>
    /// <param name="Indext">下标</param>
    /// <returns>0:未解锁 1:待购买 </returns>
    public static string GetPlayer(int Indext) {
        if (shop_Player == string.Empty) {
            shop_Player    = GetString("shop_Player", "100000000000000000000");
        }
        return shop_Player.Substring(Indext, 1);
    }

    /// <summary>
    /// 设置对应下标 name 的 ios 商品状态
    /// </summary>
    /// <param name="Indext">下标</param>
    /// <param name="Value">商品状态</param>
    /// <returns>变更后的数据</returns>
    public static string SetPlayer(int Indext, string Value) {
        // Called only to make sure shop_Player is loaded before SetString works on it.
        GetPlayer(0);
        shop_Player = SetString("shop_Player", shop_Player, Indext, Value);
        return shop_Player;
    }

    public static string shop_Skateboard = string.Empty;

    /// <summary>
    /// 获取对应下标 name 的 ios 商品状态
    /// </summary>
    /// <param name="Indext">下标</param>
    /// <returns>0:未解锁 1:待购买 </returns>
    public static string GetSkateboard(int Indext) {
        if (shop_Skateboard == string.Empty) {
            shop_Skateboard = GetString("shop_Skateboard", "100000000000000000000");
        }
        return shop_Skateboard.Substring(Indext, 1);
    }

    /// <summary>
    /// 设置对应下标 name 的 ios 商品状态
    /// </summary>
    /// <param name="Indext">下标</param>
    /// <param name="Value">商品状态</param>
    /// <returns>变更后的数据</returns>
    public static string SetSkateboard(int Indext, string Value) {
        // Loads the cache first so SetString never runs on the empty initial string.
        GetSkateboard(0);
        shop_Skateboard = SetString("shop_Skateboard", shop_Skateboard, Indext, Value);
        return shop_Skateboard;
    }

    /// <summary>
    /// A missing key is written with its default so later reads find it.
    /// </summary>
    public static string GetString(string Name, string Default) {
        if (PlayerPrefs.HasKey(Name)) {
            return PlayerPrefs.GetString(Name);
        } else {
            PlayerPrefs.SetString(Name, Default);
            return Default;
        }
    }

    /// <summary>
    /// Replaces the character at Indext with Value and saves. Example: "100", index 1, "1" gives
    /// "110". A Value longer than one character changes the string length and shifts every later
    /// index.
    /// </summary>
    public static string SetString(string Name, string Form, int Indext, string Value) {
        string FormBefore = Form.Substring(0, Indext);
        string FormAfter = Form.Substring(Indext + 1, Form.Length - (Indext + 1));
        string ChangeToString = FormBefore + Value + FormAfter;

        PlayerPrefs.SetString(Name, ChangeToString);
        return ChangeToString;
    }
}
