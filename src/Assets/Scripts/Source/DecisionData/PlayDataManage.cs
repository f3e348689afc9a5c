/*
 * Keeps two per-player counters, new channels and new research items, which load from PlayerPrefs
 * when the object is built and are saved back on each change. Every PlayerPrefs key starts with
 * the playerId read from UIGameLoginHandle on the anchor object. SaveNewTypeOrChannelData reads
 * the server's lists of new types, themes and channels. It counts only the ids not yet marked
 * locally, marks them, and then asks MainViewHandle to refresh.
 */
using UnityEngine;

public class PlayDataManage
{
    public class PlayerMessage
    {
        public int newChannel;
        public int newResearch;      
    }
    private PlayerMessage playerMessage;
    public Company company;
    public TaskManage taskManage;
    public PlayDataManage()
    {
        
        company = new Company();
        taskManage = new TaskManage();
        initLocalData();
    }

    /// <summary>
    /// Reads both counters for the playerId current at the time of the call and uses 0 when no key
    /// exists; another player's counters load only if this runs again.
    /// </summary>
    public void initLocalData()
    {
        playerMessage = new PlayerMessage();
        if (PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel"))
        {
            playerMessage.newChannel = PlayerPrefs.GetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel");
        }
        else 
        {
            playerMessage.newChannel = 0;
        }
        if (PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newResearch"))
        {
            playerMessage.newResearch = PlayerPrefs.GetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newResearch");
        }
        else
        {
            playerMessage.newResearch = 0;
        }
    }

    public int MyNewChannel
    {
        get
        {
            return playerMessage.newChannel;
        }
        // A negative value is clamped to 0 before it is saved, so decrementing past zero stores 0.
        set 
        {
            Debug.LogError("MyNewChannel change value = " + value);
            if (value < 0)
            {
                value = 0;
            }
            playerMessage.newChannel = value;
            PlayerPrefs.SetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel", playerMessage.newChannel);
        }
    }
    public int MyNewResearch
    {
        get
        {
            return playerMessage.newResearch;
        }
        // Uses the same clamp-then-save rule as MyNewChannel.
        set
        {
          
            if (value < 0) 
            { 
                value = 0;
            }
            playerMessage.newResearch = value;
            PlayerPrefs.SetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newResearch", playerMessage.newResearch);
        }
    }

    /// <summary>
    /// Counts each id only once per player: a marker key is written the first time the id is seen,
    /// and later calls skip it. Example: NewTypeList {3, 7} with 3 already marked adds 1 to
    /// MyNewResearch. Types and themes share the newTypeOrTheme key prefix, so a theme with the
    /// same number as a marked type is not counted.
    /// </summary>
    public void SaveNewTypeOrChannelData()
    {
        
        foreach (short type in ClientSocketData.decisionData.newTypeOrChannel_Read.NewTypeList)
        {
            //判断一下本地是否保存有此数据
            if (!PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newTypeOrTheme" + type))
            {
                //本地没有存数据时 才进行数值和存储操作
                MyNewResearch++;
                PlayerPrefs.SetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newTypeOrTheme" + type, type);
            }
        }
        foreach (int theme in ClientSocketData.decisionData.newTypeOrChannel_Read.NewThemeList)
        {
            //判断一下本地是否保存有此数据
            if (!PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newTypeOrTheme" + theme))
            {
                //本地没有存数据时 才进行数值和存储操作
                
                MyNewResearch++;
                PlayerPrefs.SetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newTypeOrTheme" + theme, theme);
            }
        }
        foreach (int channel in ClientSocketData.decisionData.newTypeOrChannel_Read.NewChannelList)
        {
            Debug.Log("channelId =" + channel);
            //判断一下本地是否保存有此数据
            if (!PlayerPrefs.HasKey(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel" + channel))
            {
                //本地没有存数据时 才进行数值和存储操作
                MyNewChannel++;
                // A channel marker key is the counter's key with the id appended, such as playerId
                // + "newChannel5", so it does not overwrite the counter key.
                PlayerPrefs.SetInt(MainScripts.GetAnchor.GetComponent<UIGameLoginHandle>().playerId + "newChannel" + channel, 0);
            }
            
        }
        // Refreshes the main view once, after all three lists are processed.
        MainScripts.GetAnchor.GetComponent<MainViewHandle>().updateNewMessageData();
    }

}
