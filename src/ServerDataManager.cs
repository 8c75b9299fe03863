using UnityEngine;
using System.Collections;
using LitJson;

public class ServerDataManager : MonoBehaviour
{
    public static ServerDataManager I;
    /// <summary>
    /// Built-in fallback with the same keys AnalysisJson reads; both the no-network path and server
    /// failures parse it.
    /// </summary>
    private string strLocalData =
        "{\r\n\"textShow\":false,\r\n\"isOpen\":[true,true,false,false,false,true,true,true,true,true,true,true],\r\n\"isLoginTip\":[false,false,false,false,false,false,false],\r\n\"chooseLVTip\":[\"301,302\",\"301,302\",\"301,302\",\"301,302\",\"301,302\",\"301,302\",\"301,302\"],\r\n\"finishLVTip\":[\"301,302\",\"301,302\",\"301,302\",\"301,302\",\"301,302\",\"301,302\",\"301,302\"],\r\n\"isWholeWndClick\":[true,true,true,true,true,true,true],\r\n\"isMoneyObvious\":false,\r\n\"is12Show\":true,\r\n\"firstPopGifts\":[true,true,true,true,true,true,true,true,true,true,true,true],\r\n\"firstMonthCard\":true\r\n}";
    private WWW getData;
    public bool IsReadDone;

    void Awake()
    {
        IsReadDone = false;
        // The last instance to run Awake replaces the static reference.
        I = this;
    }

    //从网络拉取测试数据
    public void LoadData()
    {
        StartCoroutine(LoadDataFromServer());
    }


    //从本地拉取测试数据
    public void LoadDataForNotNet()
    {
        LoadDataFromLocal();
        // Set synchronously here, since the local parse needs no waiting.
        IsReadDone = true;
    }

	 

    IEnumerator LoadDataFromServer()
    {
        // The coroutine resumes once the request finishes, whether it succeeded or failed.
        getData = new WWW(SingletonBehaviour<DataPool>.Instance.urlGift);

        //等待服务器返回数据
        yield return getData;

        // Server text is parsed first and only then cached, so a parse exception skips the
        // cache write and falls back to the built-in string.
        if (string.IsNullOrEmpty(getData.error))
        {
            try
            {
                AnalysisJson(getData.text);
                SetLocalData(getData.text);
            }
            catch (System.Exception e)
            {
                Debug.Log("服务器参数获取失败, 使用本地参数 Error msg: " + e.Message);
                LoadDataFromLocal();
            }
        }
        else
        {
            Debug.Log("服务器参数获取失败, 使用本地参数 Error msg: " + getData.error);
            LoadDataFromLocal();
        }

        IsReadDone = true;
    }

    void AnalysisJson(string jsonData)
    {
        // Every key is read by indexer and cast directly, so a missing key or a value of the wrong
        // JSON type throws, which LoadDataFromServer catches before falling back.
        JsonData jd = JsonMapper.ToObject(jsonData);
        JsonData jdData;

        DarkPacket dp = new DarkPacket();

        //---------------------------解析数据-----------------------------
        dp.isButtonName = (bool)jd["textShow"];

        jdData = jd["isOpen"];
        // The loop bound comes from the JSON array and each value goes to the same index in dp, so
        // an array sent must not be longer than the one dp holds for that field.
        for (int i = 0; i < jdData.Count; i++)
        {
            dp.gift_open[i] = (bool)jdData[i];
        }
        jdData = jd["isLoginTip"];
        for (int i = 0; i < jdData.Count; i++)
        {
            dp.login_popup[i] = (bool)jdData[i];
        }
        jdData = jd["chooseLVTip"];
        for (int i = 0; i < jdData.Count; i++)
        {
            JsonData jd1 = jdData[i];
            dp.level_popup_choice[i] = (string)(jd1);
        }
        jdData = jd["finishLVTip"];
        for (int i = 0; i < jdData.Count; i++)
        {
            dp.level_popup_leave[i] = (string)jdData[i];
        }
        jdData = jd["isWholeWndClick"];
        for (int i = 0; i < jdData.Count; i++)
        {
            dp.fullscreen_click[i] = (bool)jdData[i];
        }
        dp.silenceShow = (bool)jd["isMoneyObvious"];
        dp.teHuiDayShow = (bool)jd["is12Show"];

        jdData = jd["firstPopGifts"];
        for (int i = 0; i < jdData.Count; i++)
        {
            dp.other_popup[i] = (bool)jdData[i];
        }
        //======大礼包的标志位
        dp.monthCardPopup = (bool)jd["firstMonthCard"];
        // Reached only after every field has parsed, so a failed parse never delivers a partial
        // packet.
        AutoPopupGifts.InitDarkPacket(dp);
    }

    void SetLocalData(string json)
    {
        PlayerPrefs.SetString("LocalData", json);
    }

    public void LoadDataFromLocal()
    {
        AnalysisJson(strLocalData);
    }

}
