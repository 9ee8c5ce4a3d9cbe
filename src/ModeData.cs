/*
 * Stores a list of game modes as an asset. Each ModeItem mixes inspector fields with properties
 * that read and write PlayerPrefs under keys prefixed by modeName. OilData does the same with
 * oilName. Unlock state, last position and angle, the first-entry flag, current gas and purchase
 * state therefore persist across sessions. Any two items with the same name share these values.
 * CopyData copies another asset item by item, including the persisted values.
 */
using UnityEngine;
/// <summary>
/// 游戏模式种类
/// </summary>
public class ModeData:ScriptableObject
{
    /// <summary>
    /// 游戏模式列表
    /// </summary>
    public ModeItem[] modes;

    /// <summary>
    /// 复制数据
    /// </summary>
    /// <param name="_modeData"></param>
    public void CopyData(ModeData _modeData)
    {
        // The loop runs over this asset's modes and reads the source at the same index, so the
        // source needs at least as many entries.
        for (int i = 0; i < modes.Length; i++)
        {
            modes[i].CopyData(_modeData.modes[i]);
        }
    }
}

/// <summary>
/// 游戏模式数据
/// </summary>
[System.Serializable]
public class ModeItem
{
    /// <summary>
    /// 模式种类
    /// </summary>
    [Header("模式种类")]
    public ModeTypes ModeTye = ModeTypes.minGame;

    /// <summary>
    /// 解锁状态
    /// </summary>
    public bool unlock
    {
        get
        {
            // For "FreeMode1" the key is "FreeMode1unlock". A missing key gives 0, so a mode is
            // locked by default.
            return PlayerPrefs.GetInt(modeName + "unlock", 0) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(modeName + "unlock" ,1);
            }
            else
            {
                PlayerPrefs.SetInt(modeName + "unlock", 0);
            }
        }
    }

    /// <summary>
    /// 是否使用油量
    /// </summary>
    [Header("是否使用油量")]
    public bool useOil;

    /// <summary>
    /// 油量数据
    /// </summary>
    [Header("----油量数据----")]
    public OilData oilData;

    /// <summary>
    /// 模式的名字
    /// </summary>
    [Header("----模式名称----")]
    public string modeName = "FreeMode1";

    /// <summary>
    /// 解锁所需的星星数量
    /// </summary>
    [Header("解锁所需的星星数量")]
    public int unlockStar = 36;

    /// <summary>
    /// 上次结束位置状态
    /// </summary>
    public Vector3 oldPosition
    {
        get
        {
            // Uses three keys ending in X, Y and Z, each defaulting to 0, so a mode that was never
            // saved returns Vector3.zero.
            return new Vector3(PlayerPrefs.GetFloat(modeName + "oldPositionX", 0), PlayerPrefs.GetFloat(modeName + "oldPositionY", 0), PlayerPrefs.GetFloat(modeName + "oldPositionZ", 0));
        }
        set
        {
            PlayerPrefs.SetFloat(modeName + "oldPositionX", value.x);
            PlayerPrefs.SetFloat(modeName + "oldPositionY", value.y);
            PlayerPrefs.SetFloat(modeName + "oldPositionZ", value.z);
        }
    }

    /// <summary>
    /// 上次结束角度状态
    /// </summary>
    public Vector3 oldAngle
    {
        get
        {
            // Follows the same three-key pattern as oldPosition, with "oldAngle" in the key names.
            return new Vector3(PlayerPrefs.GetFloat(modeName + "oldAngleX", 0), PlayerPrefs.GetFloat(modeName + "oldAngleY", 0), PlayerPrefs.GetFloat(modeName + "oldAngleZ", 0));
        }
        set
        {
            PlayerPrefs.SetFloat(modeName + "oldAngleX", value.x);
            PlayerPrefs.SetFloat(modeName + "oldAngleY", value.y);
            PlayerPrefs.SetFloat(modeName + "oldAngleZ", value.z);
        }
    }

    /// <summary>
    /// 是否已经进入自由模式过
    /// </summary>
    public bool haveEnteredFreeMode
    {
        get
        {
            // A missing key reads as false.
            return PlayerPrefs.GetInt(modeName + "haveEnteredFreeMode", 0) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(modeName + "haveEnteredFreeMode", 1);
            }
            else
            {
                PlayerPrefs.SetInt(modeName + "haveEnteredFreeMode", 0);
            }
        }
    }

    /// <summary>
    /// 美金可以购买的价格
    /// </summary>
    [Header("美金购买模式的价格")]
    public float usdPrice = 0.99f;

    /// <summary>
    /// 美金购买模式的Key
    /// </summary>
    [Header("美金购买模式的Key")]
    public string usdBuyKey = "FreeMode_0.99";

    /// <summary>
    /// 复制数据
    /// </summary>
    /// <param name="_ModeItem"></param>
    public void CopyData(ModeItem _ModeItem)
    {
        // modeName is assigned first, so the persisted properties below are written under the
        // source's keys, which are the same keys they are read from.
        this.ModeTye = _ModeItem.ModeTye;
        this.modeName = _ModeItem.modeName;
        this.unlock = _ModeItem.unlock;
        this.useOil = _ModeItem.useOil;
        // Copies the oil data through OilData.CopyData, which follows the same pattern with
        // oilName.
        this.oilData.CopyData(_ModeItem.oilData);
        this.unlockStar = _ModeItem.unlockStar;
        this.oldPosition = _ModeItem.oldPosition;
        this.oldAngle = _ModeItem.oldAngle;
        this.haveEnteredFreeMode = _ModeItem.haveEnteredFreeMode;
        this.usdPrice = _ModeItem.usdPrice;
        this.usdBuyKey = _ModeItem.usdBuyKey;
    }
}

[System.Serializable]
public class OilData
{
    /// <summary>
    /// 现在的油量数量
    /// </summary>
    public float nowOil
    {
        get
        {
            // The key is oilName plus "_nowOil", for example "Oil_1_nowOil". When the key is
            // missing the value is 100, which equals the default maxOil.
            return PlayerPrefs.GetFloat(oilName + "_nowOil", 100);
        }
        set
        {
            PlayerPrefs.SetFloat(oilName + "_nowOil", value);
        }
    }

    /// <summary>
    /// 植入唯一的名字作为油量更新的Key
    /// </summary>
    [Header("油量名字-作为油量唯一的ID")]
    public string oilName = "Oil_1";

    /// <summary>
    /// 最大油量
    /// </summary>
    [Header("最大油量")]
    public float maxOil = 100;

    /// <summary>
    /// 自然恢复油量的时间间隔
    /// </summary>
    [Header("自然恢复油量所需要的时间")]
    public float waitFullOilTime = 1800;

    /// <summary>
    /// 满油状态下可以使用的时间
    /// </summary>
    [Header("满油可以使用的时间")]
    public float oilUseTime = 300;

    /// <summary>
    /// 美金购买所需的钱
    /// </summary>
    [Header("美金购买价格")]
    public float usdBuyPrice = 0.99f;

    /// <summary>
    /// 美金购买的Key值
    /// </summary>
    [Header("美金购买Key")]
    public string usdBuyKey = "Oil_1";

    /// <summary>
    /// 美金购买状态
    /// </summary>
    public bool usdBought
    {
        get
        {
            // This key has no separator, for example "Oil_1usdBought". A missing key reads as
            // false.
            return PlayerPrefs.GetInt(oilName + "usdBought", 0) == 1;
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(oilName + "usdBought", 1);
            }
            else
            {
                PlayerPrefs.SetInt(oilName + "usdBought", 0);
            }
        }
    }

    /// <summary>
    /// 在此场景中不自动恢复油量
    /// </summary>
    [Header("当在此场景是不自动恢复油量")]
    public string dontUpdataOilScene = "ingame";

    public void CopyData(OilData _OilData)
    {
        // oilName is assigned before nowOil and usdBought, so those two persisted values are read
        // and written under the same keys.
        this.oilName = _OilData.oilName;
        this.nowOil = _OilData.nowOil;

        this.maxOil = _OilData.maxOil;

        this.waitFullOilTime = _OilData.waitFullOilTime;

        this.oilUseTime = _OilData.oilUseTime;

        this.usdBuyPrice = _OilData.usdBuyPrice;

        this.usdBuyKey = _OilData.usdBuyKey;

        this.usdBought = _OilData.usdBought;

        this.dontUpdataOilScene = _OilData.dontUpdataOilScene;
    }
}
