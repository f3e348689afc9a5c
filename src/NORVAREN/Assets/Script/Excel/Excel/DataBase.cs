/*
 * Loads a set of data tables from text assets under Resources/TxtObjects and indexes each one for
 * lookup by key. When the component wakes, LoginBeforeDeafAsset handles the tables one after
 * another. For each it loads a TextAsset by the table's asset name and passes its text to
 * CsvImport.GetDate, which returns an array of row objects. It then copies each row into a
 * Dictionary keyed by one column of that row. A row whose key is already present is logged and
 * left out, so the first row with a key wins, and a missing asset only logs an error before
 * loading moves on to the next table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour, this class has to sit on an active GameObject for Awake to run and fill
/// the tables. All of the loaded data is exposed through the public fields below.
/// </summary>
public class DataBase : UnityEngine.MonoBehaviour {

    /// <summary>
    /// These arrays hold each table's parsed rows in file order, exactly as CsvImport.GetDate
    /// returned them, so unlike the dictionaries they still contain rows whose key repeats. If a
    /// table's asset is missing, its array keeps whatever value it had before LoadBeforeDeafAsset
    /// ran.
    /// </summary>
    public BaseStaffTemplate[] _staffExplain;
    public BaseStaffLvTemplate[] _staffLvUp;
    public BaseTypeexpandTemplate[] _typeexpand;
    /// <summary>
    /// This list receives each row that the typeemphasis dictionary accepts, in file order. A row
    /// with a repeated m_Id never reaches it, so after loading it holds the same rows as the
    /// dictionary plus anything that was already in the list.
    /// </summary>
    public List<BaseTypeemphasisTemplate> typeemphasisList;
    /// <summary>
    /// Follows the same rule as typeemphasisList, for the comment table: only rows whose m_Id was
    /// new are appended, in file order.
    /// </summary>
    public List<BaseCommentTemplate> commentsList;
    /// <summary>
    /// _cues and _judges are private, unlike the other row arrays, so outside this class their rows
    /// are reachable only through the cues and judges dictionaries.
    /// </summary>
    BaseCueTemplate[] _cues;
    BaseJudgeTemplate[] _judges;
    public BaseChanelTemplate[] _channel;
    public BasePopularizeTemplate[] _popularize;
    public BaseEngineTemplate[] _engine;
    public BaseLvUpTemplate[] _lvup;
    public BaseIncidentTemplate[] _incident;
    public BaseNameTemplate[] _name;
    public BaseTaskTemplate[] _task;
    public BaseActTaskTemplate[] _actTask;
    public BaseSkillTemplate[] _skill;
    public BaseAchieveTemplate[] _achieve;
    public BaseRankTemplate[] _rank;
    public BaseTalkTemplate[] _talk;
    public BaseStoryTemplate[] _story;
    public BaseActrewardTemplate[] _actreward;
    public BaseTeachTemplate[] _teach;
    public BaseAlternativeTemplate[] _alternative;
    public BaseAwardTemplate[] _award;
    public BaseButtonTemplate[] _button;
    public BaseOutSourcingTemplate[] _outsourcing;
    public BaseAssetBundleTemplate[] _assetBundle;
    public BaseInvitationTemplate[] _invitation;
    /// <summary>
    /// Unlike typeemphasisList and commentsList, this list is cleared before the mail rows are
    /// added, and it takes every parsed row, duplicates included. The mail dictionary keeps only
    /// the first row per m_Id, so the two can differ in count.
    /// </summary>
    public List<BaseMailTemplate> mailList;
    public BaseShareTemplate[] _share;
    public BasePvpSkillTemplate[] _pvpskill;
    public BasewelfareTemplate[] _welfare;
    public BasePvpAwardTemplate[] _pvpAward;
    public BasePlaceTemplate[] _place;
    public BaseTypemodelTemplate[] _typemodel;
    public BaseDailyrankTemplate[] _dailyrank;
    public BaseItemTemplate[] _Item;
    public BaseSuitTemplate[] _Suit;
    public BaseCopyCityTemplate[] _copycity;
    public BaseStageTemplate[] _stage;
    public BaseRefineTemplate[] _refine;
    public BaseRewardTemplate[] _reward;
    public BaseLimitTemplate[] _limit;
    public BaseMarkTemplate[] _mark;
    public BaseVipTemplate[] _vip;
    public BaseExamTemplate[] _exam;
    public BaseGiftTemplate[] _gift;
    public BaseRechargeTemplate[] _recharge;
    public BasePopularizeextend[] _popularizeextend;
    #region 表的引用
    //员工转换成的名字
    string staffName = "base_staff";
    /// <summary>
    /// Each table is a pair of fields: a private asset name, loaded from "TxtObjects/" plus that
    /// name, and a public dictionary of its rows. Every dictionary is created here, when the object
    /// is constructed. So a lookup into a table whose asset failed to load finds no key rather than
    /// meeting a null dictionary.
    /// </summary>
    public Dictionary<int, BaseStaffTemplate> staff = new Dictionary<int, BaseStaffTemplate>();

    //员工转换成的名字
    string staffLvName = "base_stafflvup";
    public Dictionary<int, BaseStaffLvTemplate> staffLvUp = new Dictionary<int, BaseStaffLvTemplate>();


    //扩张表
    string typeexpandName = "base_typeexpand";
    public Dictionary<int, BaseTypeexpandTemplate> typeexpand = new Dictionary<int, BaseTypeexpandTemplate>();

    //原创表
    string typeemphasisName = "base_typeemphasis";
    public Dictionary<int, BaseTypeemphasisTemplate> typeemphasis = new Dictionary<int, BaseTypeemphasisTemplate>();

    //评论表
    string commentName = "base_comment";
    public Dictionary<int, BaseCommentTemplate> comments = new Dictionary<int, BaseCommentTemplate>();

    //线索表
    string cueName = "base_cue";
    public Dictionary<int, BaseCueTemplate> cues = new Dictionary<int, BaseCueTemplate>();

    //评委表
    string judgeName = "base_judge";
    /// <summary>
    /// Keyed by each row's m_lv rather than m_Id, so only one judge row per level value is kept.
    /// </summary>
    public Dictionary<int, BaseJudgeTemplate> judges = new Dictionary<int, BaseJudgeTemplate>();

    //发布渠道
    string channelName = "base_channel";
    public Dictionary<int, BaseChanelTemplate> channel = new Dictionary<int, BaseChanelTemplate>();

    string popularizeName = "base_popularize";
    /// <summary>
    /// Keyed by m_lv, like judges; a second popularize row with the same level is logged and
    /// dropped.
    /// </summary>
    public Dictionary<int, BasePopularizeTemplate> popularize = new Dictionary<int, BasePopularizeTemplate>();

    //引擎数据
    string engineName = "base_engine";
    public Dictionary<int, BaseEngineTemplate> engine = new Dictionary<int, BaseEngineTemplate>();

    string LvUpName = "base_lvup";
    /// <summary>
    /// Also keyed by m_lv, so lookups into lvup go by level value rather than by a row id.
    /// </summary>
    public Dictionary<int, BaseLvUpTemplate> lvup = new Dictionary<int, BaseLvUpTemplate>();

    //意外数据
    string incidentName = "base_incident";
    public Dictionary<int, BaseIncidentTemplate> incident = new Dictionary<int, BaseIncidentTemplate>();

    //名字数据
    string nameName = "base_name";
    /// <summary>
    /// Within this class, name refers to this dictionary rather than to the inherited Object.name
    /// property. Reading or changing the GameObject's name from here would need base.name.
    /// </summary>
    public Dictionary<int, BaseNameTemplate> name = new Dictionary<int, BaseNameTemplate>();

    //任务数据
    string taskName = "base_task";
    public Dictionary<int, BaseTaskTemplate> task = new Dictionary<int, BaseTaskTemplate>();

    //活动任务数据
    string actTaskName = "base_acttask";
    public Dictionary<int, BaseActTaskTemplate> actTask = new Dictionary<int, BaseActTaskTemplate>();

    //技能表
    string skillName = "base_skill";
    public Dictionary<int, BaseSkillTemplate> skill = new Dictionary<int, BaseSkillTemplate>();

    //程序成就表
    string achieveName = "base_achievement";
    public Dictionary<int, BaseAchieveTemplate> achieve = new Dictionary<int, BaseAchieveTemplate>();

    //排行奖励表
    string rankName = "base_rank";
    /// <summary>
    /// Keyed by m_id, spelled in lower case in this row type, as is share's key.
    /// </summary>
    public Dictionary<int, BaseRankTemplate> rank = new Dictionary<int, BaseRankTemplate>();

    //初始聊天表
    string talkName = "base_talk";
    public Dictionary<int, BaseTalkTemplate> talk = new Dictionary<int, BaseTalkTemplate>();

    string storyName = "base_story";
    public Dictionary<int, BaseStoryTemplate> story = new Dictionary<int, BaseStoryTemplate>();

    //类型奖励
    string actrewardName = "base_actreward";
    public Dictionary<int, BaseActrewardTemplate> actreward = new Dictionary<int, BaseActrewardTemplate>();

    //教学推广
    string teachName = "base_teach";
    public Dictionary<int, BaseTeachTemplate> teach = new Dictionary<int, BaseTeachTemplate>();

    //发表页面限制表
    string alternativeName = "base_alternative";
    public Dictionary<int, BaseAlternativeTemplate> alternative = new Dictionary<int, BaseAlternativeTemplate>();

    //周赛奖励表
    string awardName = "base_awards";
    public Dictionary<int, BaseAwardTemplate> award = new Dictionary<int, BaseAwardTemplate>();

    string buttonName = "base_button";
    public Dictionary<int, BaseButtonTemplate> button = new Dictionary<int, BaseButtonTemplate>();

    //外包自动回收表
    string outsourcingName = "base_outsourcing";
    public Dictionary<int, BaseOutSourcingTemplate> outsourcing = new Dictionary<int, BaseOutSourcingTemplate>();

    string assetbundleListName = "assetbundleList";
    /// <summary>
    /// This is the one table dictionary here keyed by string instead of int.
    /// </summary>
    public Dictionary<string, BaseAssetBundleTemplate> assetBundle = new Dictionary<string, BaseAssetBundleTemplate>();

    string invitationName = "base_invitation";
    public Dictionary<int, BaseInvitationTemplate> invitation = new Dictionary<int, BaseInvitationTemplate>();

    //邮件表
    string mailName = "base_mail";
    public Dictionary<int, BaseMailTemplate> mail = new Dictionary<int, BaseMailTemplate>();

    //邀请表
    string shareName = "base_share";
    public Dictionary<int, BaseShareTemplate> share = new Dictionary<int, BaseShareTemplate>();

    //功能说明表
    string explainName = "base_explain";
    /// <summary>
    /// Keyed by m_ExplainId. No array field keeps these rows, so this dictionary is the only place
    /// they live after loading.
    /// </summary>
    public Dictionary<int, BaseFunctionExplainTemplate> functionExplain = new Dictionary<int, BaseFunctionExplainTemplate>();

    //pvp技能
    string pvpskillName = "base_pvpskill";
    public Dictionary<int, BasePvpSkillTemplate> pvpskill = new Dictionary<int, BasePvpSkillTemplate>();

    //福利奖励表
    string welfareName = "base_onlineawards";
    public Dictionary<int, BasewelfareTemplate> welfare = new Dictionary<int, BasewelfareTemplate>();

    //pvp奖励表
    string pvpAwardName = "base_pvpaward";
    public Dictionary<int, BasePvpAwardTemplate> pvpAward = new Dictionary<int, BasePvpAwardTemplate>();

    //功能位置
    string placeName = "base_place";
    public Dictionary<int, BasePlaceTemplate> place = new Dictionary<int, BasePlaceTemplate>();

    string typemodelName = "base_typemodel";
    public Dictionary<int, BaseTypemodelTemplate> typemodel = new Dictionary<int, BaseTypemodelTemplate>();

    //日常排行
    string DailyrankName = "base_dailyrank";
    public Dictionary<int, BaseDailyrankTemplate> dailyrank = new Dictionary<int, BaseDailyrankTemplate>();


    //背包
    string ItemName = "base_item";
    /// <summary>
    /// The field is named item, the same as the loop variable in most of the loading loops below.
    /// Inside those loops item means the current row, which is why the item table's loop writes
    /// this.item to reach this dictionary.
    /// </summary>
    public Dictionary<int, BaseItemTemplate> item = new Dictionary<int, BaseItemTemplate>();
    string SuitName = "base_suit";
    public Dictionary<int, BaseSuitTemplate> Suit = new Dictionary<int, BaseSuitTemplate>();

    //副本
    string CopyCityName = "base_city";
    public Dictionary<int, BaseCopyCityTemplate> copycity = new Dictionary<int, BaseCopyCityTemplate>();
    /// <summary>
    /// Maps a city row's m_area to the m_Id of the first city row with that area. It is filled
    /// alongside copycity, in the same loop.
    /// </summary>
    public Dictionary<int,int> copycity_Type = new Dictionary<int, int>(); 

    //关卡难度
    string StageName = "base_stage";
    /// <summary>
    /// Keyed by m_area rather than m_Id, so only the first stage row of each area is kept.
    /// </summary>
    public Dictionary<int, BaseStageTemplate> stage = new Dictionary<int, BaseStageTemplate>();

    //道具精炼
    string refineName = "base_refine";
    public Dictionary<int, BaseRefineTemplate> refine = new Dictionary<int, BaseRefineTemplate>();

    string rewardName = "base_reward";
    public Dictionary<int, BaseRewardTemplate> reward = new Dictionary<int, BaseRewardTemplate>();

    //配额
    string limitName = "base_limit";
    public Dictionary<int, BaseLimitTemplate> limit = new Dictionary<int, BaseLimitTemplate>();

    //标准表
    string markName = "base_mark";
    public Dictionary<int, BaseMarkTemplate> mark = new Dictionary<int, BaseMarkTemplate>();

    //vip
    string vipName = "base_vip";
    public Dictionary<int, BaseVipTemplate> vip = new Dictionary<int, BaseVipTemplate>();

    //考试表
    string examName = "base_exam";
    public Dictionary<int, BaseExamTemplate> exam = new Dictionary<int, BaseExamTemplate>();

    string giftName = "base_gift";
    public Dictionary<int, BaseGiftTemplate> gift = new Dictionary<int, BaseGiftTemplate>();

    //充值表
    string rechargeName = "base_recharge";
    public Dictionary<int, BaseRechargeTemplate> recharge = new Dictionary<int, BaseRechargeTemplate>();

    //推广扩展表
    string popularizeextendName = "base_popularizeextend";
    public Dictionary<int, BasePopularizeextend> popularizeextend = new Dictionary<int, BasePopularizeextend>();
    #endregion

	// Use this for initialization
	void Awake () {
        LoginBeforeDeafAsset();
	}
    /// <summary>
    /// Runs the same load, parse and index step once per table, in a fixed order. No table reads
    /// another table's data, so the order only decides the order of the log lines. An exception
    /// thrown by any step stops every table after it. Calling this again re-parses each asset and
    /// replaces the array fields, but the dictionaries are never cleared. Every key is then already
    /// present, so each row is logged as a duplicate and the dictionaries keep the row objects from
    /// the first call.
    /// </summary>
    public void LoginBeforeDeafAsset()
    {
        // Logs the asset name before loading it, so a parse problem or duplicate-key error that
        // follows can be matched to its table in the console.
        Debug.Log(staffName);
        // Resources.Load searches every Resources folder for the path "TxtObjects/base_staff",
        // given without a file extension, and returns null when no TextAsset has that path. The
        // typeof argument restricts the result to TextAsset, so the cast does not fail.
        TextAsset str = (TextAsset)Resources.Load("TxtObjects/" + staffName, typeof(TextAsset));
        // When the asset is missing, parsing is skipped: the array and dictionary stay as they
        // were, and only an error line is logged.
        if (str != null)
        {
            // The whole parsed array is stored, including rows whose m_Id repeats; only the
            // dictionary filters duplicates.
            _staffExplain = CsvImport.GetDate<BaseStaffTemplate>(str.text);
            foreach (BaseStaffTemplate item in _staffExplain)
            {
                // Checking ContainsKey before Add keeps the first row with a given m_Id.
                // Dictionary.Add would throw on a repeated key and stop every table after this one
                // from loading. For rows with ids 3, 7 and 3, the dictionary ends with keys 3 and
                // 7, and key 3 holds the first of the two id-3 rows.
                if (!staff.ContainsKey(item.m_Id))
                {
                    staff.Add(item.m_Id, item);
                }
                else
                {
                    // The message is "error:" followed by the repeated key, for example "error:3".
                    // It does not name the table, so the name logged before loading is what places
                    // it.
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }

        Debug.Log(staffLvName);
        TextAsset stLvstr = (TextAsset)Resources.Load("TxtObjects/" + staffLvName, typeof(TextAsset));
        if (stLvstr != null)
        {
            // The staff level-up rows are indexed by m_Id in the same way as the staff rows, into
            // their own array and dictionary.
            _staffLvUp = CsvImport.GetDate<BaseStaffLvTemplate>(stLvstr.text);
            foreach (BaseStaffLvTemplate item in _staffLvUp)
            {
                if (!staffLvUp.ContainsKey(item.m_Id))
                {
                    staffLvUp.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        

        Debug.Log(typeexpandName);

        TextAsset texpand = (TextAsset)Resources.Load("TxtObjects/" + typeexpandName, typeof(TextAsset));
        if (texpand != null)
        {
            // Typeexpand rows go to the _typeexpand array and the typeexpand dictionary, keyed by
            // m_Id.
            _typeexpand = CsvImport.GetDate<BaseTypeexpandTemplate>(texpand.text);
            foreach (BaseTypeexpandTemplate item in _typeexpand)
            {
                if (!typeexpand.ContainsKey(item.m_Id))
                {
                    typeexpand.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("base_typeexpand为空");
        }

        Debug.Log(typeemphasisName);
        TextAsset tempha = (TextAsset)Resources.Load("TxtObjects/" + typeemphasisName, typeof(TextAsset));
        if (tempha != null)
        {
            // The parsed array is a local variable here, so once the method returns, only the
            // typeemphasis dictionary and typeemphasisList keep these rows.
            BaseTypeemphasisTemplate[] _typeemphasis;
            _typeemphasis = CsvImport.GetDate<BaseTypeemphasisTemplate>(tempha.text);
            // The list is created only when it is null. It is not cleared, so rows already in it
            // stay ahead of the newly added ones.
            if(typeemphasisList == null)
            {
                typeemphasisList = new List<BaseTypeemphasisTemplate>();
            }
                foreach (BaseTypeemphasisTemplate item in _typeemphasis)
            {
                if (!typeemphasis.ContainsKey(item.m_Id))
                {
                    typeemphasis.Add(item.m_Id, item);
                    // The row is added inside the same branch as the dictionary insert, so the
                    // list and the dictionary accept exactly the same rows.
                    typeemphasisList.Add(item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("typeemphasisAsset为空");
        }

        Debug.Log(commentName);
        TextAsset comm = (TextAsset)Resources.Load("TxtObjects/" + commentName, typeof(TextAsset));
        if (comm != null)
        {
            BaseCommentTemplate[] _comments;
            _comments = CsvImport.GetDate<BaseCommentTemplate>(comm.text);
            // Handled the same way as typeemphasisList: created on demand and appended to only for
            // ids seen for the first time, with the parsed array kept in a local.
            if (commentsList == null)
            {
                commentsList = new List<BaseCommentTemplate>();
            }
            foreach (BaseCommentTemplate item in _comments)
            {
                if (!comments.ContainsKey(item.m_Id))
                {
                    comments.Add(item.m_Id, item);
                    commentsList.Add(item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("commentAsset为空");
        }
        Debug.Log(cueName);
        TextAsset cueStr = (TextAsset)Resources.Load("TxtObjects/" + cueName, typeof(TextAsset));
        if (cueStr != null)
        {
            // _cues is private, so the cues dictionary is the public route to these rows.
            _cues = CsvImport.GetDate<BaseCueTemplate>(cueStr.text);
            foreach (BaseCueTemplate item in _cues)
            {
                if (!cues.ContainsKey(item.m_Id))
                {
                    cues.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("cuesAsset为空");
        }

        Debug.Log(judgeName);
        TextAsset judgeStr = (TextAsset)Resources.Load("TxtObjects/" + judgeName, typeof(TextAsset));
        if (judgeStr != null)
        {
            _judges = CsvImport.GetDate<BaseJudgeTemplate>(judgeStr.text);
            foreach (BaseJudgeTemplate item in _judges)
            {
                // The key is m_lv. For two judge rows with m_lv 2, the first is kept and "error:2"
                // is logged for the second.
                if (!judges.ContainsKey(item.m_lv))
                {
                    judges.Add(item.m_lv, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_lv);
                }
            }
        }
        else
        {
            Debug.LogError("cuesAsset为空");
        }

        Debug.Log(channelName);
        TextAsset channelStr = (TextAsset)Resources.Load("TxtObjects/" + channelName, typeof(TextAsset));
        if (channelStr != null)
        {
            _channel = CsvImport.GetDate<BaseChanelTemplate>(channelStr.text);
            foreach (BaseChanelTemplate item in _channel)
            {
                if (!channel.ContainsKey(item.m_Id))
                {
                    channel.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(popularizeName);
        TextAsset popularizeStr = (TextAsset)Resources.Load("TxtObjects/" + popularizeName, typeof(TextAsset));
        if (popularizeStr != null)
        {
            _popularize = CsvImport.GetDate<BasePopularizeTemplate>(popularizeStr.text);
            foreach (BasePopularizeTemplate item in _popularize)
            {
                // Popularize rows are indexed by m_lv, so a repeated level, not a repeated id, is
                // what gets reported.
                if (!popularize.ContainsKey(item.m_lv))
                {
                    popularize.Add(item.m_lv, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_lv);
                }
            }
        }
        else
        {
            Debug.LogError("popularizeAsset为空");
        }
        Debug.Log(engineName);
        TextAsset engineStr = (TextAsset)Resources.Load("TxtObjects/" + engineName, typeof(TextAsset));
        if (engineStr != null)
        {
            _engine = CsvImport.GetDate<BaseEngineTemplate>(engineStr.text);
            foreach (BaseEngineTemplate item in _engine)
            {
                if (!engine.ContainsKey(item.m_Id))
                {
                    engine.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(LvUpName);
        TextAsset lvUpStr = (TextAsset)Resources.Load("TxtObjects/" + LvUpName, typeof(TextAsset));
        if (lvUpStr != null)
        {
            _lvup = CsvImport.GetDate<BaseLvUpTemplate>(lvUpStr.text);
            foreach (BaseLvUpTemplate item in _lvup)
            {
                // Lvup rows are keyed by m_lv as well. A duplicate level logs its level number
                // after "error:".
                if (!lvup.ContainsKey(item.m_lv))
                {
                    lvup.Add(item.m_lv, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_lv);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }

        Debug.Log(incidentName);
        TextAsset incidentStr = (TextAsset)Resources.Load("TxtObjects/" + incidentName, typeof(TextAsset));
        if (incidentStr != null)
        {
            _incident = CsvImport.GetDate<BaseIncidentTemplate>(incidentStr.text);
            foreach (BaseIncidentTemplate item in _incident)
            {
                if (!incident.ContainsKey(item.m_Id))
                {
                    incident.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("staffAsset为空");
        }
        Debug.Log(nameName);
        TextAsset nameStr = (TextAsset)Resources.Load("TxtObjects/" + nameName, typeof(TextAsset));
        if (nameStr != null)
        {
            _name = CsvImport.GetDate<BaseNameTemplate>(nameStr.text);
            foreach (BaseNameTemplate item in _name)
            {
                // Inside this class, name resolves to the dictionary field, so this block fills
                // the name table and leaves the GameObject's own name untouched.
                if (!name.ContainsKey(item.m_Id))
                {
                    name.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("name为空");
        }
        Debug.Log(taskName);
        TextAsset taskStr = (TextAsset)Resources.Load("TxtObjects/" + taskName, typeof(TextAsset));
        if (taskStr != null)
        {
            _task = CsvImport.GetDate<BaseTaskTemplate>(taskStr.text);
            foreach (BaseTaskTemplate item in _task)
            {
                if (!task.ContainsKey(item.m_Id))
                {
                    task.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("task为空");
        }
        Debug.Log(actTaskName);
        TextAsset actTaskStr = (TextAsset)Resources.Load("TxtObjects/" + actTaskName, typeof(TextAsset));
        if (actTaskStr != null)
        {
            _actTask = CsvImport.GetDate<BaseActTaskTemplate>(actTaskStr.text);
            foreach (BaseActTaskTemplate item in _actTask)
            {
                if (!actTask.ContainsKey(item.m_Id))
                {
                    actTask.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("actTask为空");
        }
        Debug.Log(skillName);
        TextAsset skillStr = (TextAsset)Resources.Load("TxtObjects/" + skillName, typeof(TextAsset));
        if (skillStr != null)
        {
            _skill = CsvImport.GetDate<BaseSkillTemplate>(skillStr.text);
            foreach (BaseSkillTemplate item in _skill)
            {
                if (!skill.ContainsKey(item.m_Id))
                {
                    skill.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("skill为空");
        }
        Debug.Log(achieveName);
        // The asset read here is base_achievement. Asset names come from the strings declared with
        // each dictionary and are not derived from the field names.
        TextAsset achieveStr = (TextAsset)Resources.Load("TxtObjects/" + achieveName, typeof(TextAsset));
        if (achieveStr != null)
        {
            _achieve = CsvImport.GetDate<BaseAchieveTemplate>(achieveStr.text);
            foreach (BaseAchieveTemplate item in _achieve)
            {
                if (!achieve.ContainsKey(item.m_Id))
                {
                    achieve.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("achievek为空");
        }
        Debug.Log(rankName);
        TextAsset rankStr = (TextAsset)Resources.Load("TxtObjects/" + rankName, typeof(TextAsset));
        if (rankStr != null)
        {
            _rank = CsvImport.GetDate<BaseRankTemplate>(rankStr.text);
            foreach (BaseRankTemplate item in _rank)
            {
                // The rank table uses the lower-case m_id as its key, both for the duplicate check
                // and in the error message.
                if (!rank.ContainsKey(item.m_id))
                {
                    rank.Add(item.m_id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_id);
                }
            }
        }
        else
        {
            Debug.LogError("rank为空");
        }
        Debug.Log(talkName);
        TextAsset talkStr = (TextAsset)Resources.Load("TxtObjects/" + talkName, typeof(TextAsset));
        if (talkStr != null)
        {
            _talk = CsvImport.GetDate<BaseTalkTemplate>(talkStr.text);
            foreach (BaseTalkTemplate item in _talk)
            {
                if (!talk.ContainsKey(item.m_Id))
                {
                    talk.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("talkName为空");
        }
        Debug.Log(storyName);
        TextAsset storyStr = (TextAsset)Resources.Load("TxtObjects/" + storyName, typeof(TextAsset));
        if (storyStr != null)
        {
            _story = CsvImport.GetDate<BaseStoryTemplate>(storyStr.text);
            foreach (BaseStoryTemplate item in _story)
            {
                if (!story.ContainsKey(item.m_Id))
                {
                    story.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("story为空");
        }
        Debug.Log(actrewardName);
        TextAsset actrewardStr = (TextAsset)Resources.Load("TxtObjects/" + actrewardName, typeof(TextAsset));
        if (actrewardStr != null)
        {
            _actreward = CsvImport.GetDate<BaseActrewardTemplate>(actrewardStr.text);
            foreach (BaseActrewardTemplate item in _actreward)
            {
                if (!actreward.ContainsKey(item.m_Id))
                {
                    actreward.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("actreward为空");
        }
        Debug.Log(teachName);
        TextAsset teachStr = (TextAsset)Resources.Load("TxtObjects/" + teachName, typeof(TextAsset));
        if (teachStr != null)
        {
            _teach = CsvImport.GetDate<BaseTeachTemplate>(teachStr.text);
            foreach (BaseTeachTemplate item in _teach)
            {
                if (!teach.ContainsKey(item.m_Id))
                {
                    teach.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("teach为空");
        }
        Debug.Log(alternativeName);
        TextAsset alternStr = (TextAsset)Resources.Load("TxtObjects/" + alternativeName, typeof(TextAsset));
        if (alternStr != null)
        {
            _alternative = CsvImport.GetDate<BaseAlternativeTemplate>(alternStr.text);
            foreach (BaseAlternativeTemplate item in _alternative)
            {
                if (!alternative.ContainsKey(item.m_Id))
                {
                    alternative.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("alternative为空");
        }

        Debug.Log(awardName);
        // The award table is read from the asset base_awards, named by awardName.
        TextAsset awardStr = (TextAsset)Resources.Load("TxtObjects/" + awardName, typeof(TextAsset));
        if (awardStr != null)
        {
            _award = CsvImport.GetDate<BaseAwardTemplate>(awardStr.text);
            foreach (BaseAwardTemplate item in _award)
            {
                if (!award.ContainsKey(item.m_Id))
                {
                    award.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("award为空");
        }

        Debug.Log(buttonName);
        TextAsset buttonStr = (TextAsset)Resources.Load("TxtObjects/" + buttonName, typeof(TextAsset));
        if (buttonStr != null)
        {
            _button = CsvImport.GetDate<BaseButtonTemplate>(buttonStr.text);
            foreach (BaseButtonTemplate item in _button)
            {
                if (!button.ContainsKey(item.m_Id))
                {
                    button.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("button为空");
        }

        Debug.Log(outsourcingName);
        TextAsset outsourceStr = (TextAsset)Resources.Load("TxtObjects/" + outsourcingName, typeof(TextAsset));
        if (outsourceStr != null)
        {
            _outsourcing = CsvImport.GetDate<BaseOutSourcingTemplate>(outsourceStr.text);
            foreach (BaseOutSourcingTemplate item in _outsourcing)
            {
                if (!outsourcing.ContainsKey(item.m_Id))
                {
                    outsourcing.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("outsourcing为空");
        }

        Debug.Log(invitationName);
        TextAsset invitationStr = (TextAsset)Resources.Load("TxtObjects/" + invitationName, typeof(TextAsset));
        if (invitationStr != null)
        {
            _invitation = CsvImport.GetDate<BaseInvitationTemplate>(invitationStr.text);
            foreach (BaseInvitationTemplate item in _invitation)
            {
                if (!invitation.ContainsKey(item.m_Id))
                {
                    invitation.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("invitation为空");
        }

        Debug.Log(mailName);
        TextAsset mailStr = (TextAsset)Resources.Load("TxtObjects/" + mailName, typeof(TextAsset));
        if (mailStr != null)
        {
            // The list is created if null and then cleared, so whenever the mail asset loads,
            // mailList reflects only this parse. If the asset is missing, the list keeps its
            // earlier contents.
            if(mailList == null)
            {
                mailList = new List<BaseMailTemplate>();
            }
            mailList.Clear();
            // The parsed mail array is only a local variable; its rows survive only through
            // mailList and the mail dictionary.
            BaseMailTemplate[] _mail = CsvImport.GetDate<BaseMailTemplate>(mailStr.text);
            foreach (BaseMailTemplate item in _mail)
            {
                if (!mail.ContainsKey(item.m_Id))
                {
                    mail.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
                // This line sits outside the duplicate check, so every parsed row lands in
                // mailList. Ids 1, 2 and 2 give three list entries but only two dictionary keys,
                // and "error:2" is logged.
                mailList.Add(item);
            }
        }
        else
        {
            Debug.LogError("invitation为空");
        }

        Debug.Log(shareName);
        TextAsset shareStr = (TextAsset)Resources.Load("TxtObjects/" + shareName, typeof(TextAsset));
        if (shareStr != null)
        {
            _share = CsvImport.GetDate<BaseShareTemplate>(shareStr.text);
            foreach (BaseShareTemplate item in _share)
            {
                // The share table is keyed by lower-case m_id, like rank.
                if (!share.ContainsKey(item.m_id))
                {
                    share.Add(item.m_id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_id);
                }
            }
        }
        else
        {
            Debug.LogError("share为空");
        }


        // From here on, the tables are loaded without first logging their names, so for these only
        // the missing-asset and duplicate-key errors reach the console.
        TextAsset explainStr = (TextAsset)Resources.Load("TxtObjects/" + explainName, typeof(TextAsset));
        if (explainStr != null)
        {
            // Kept only in this local array and the functionExplain dictionary; no field holds the
            // parsed array.
            BaseFunctionExplainTemplate[] _functionExplain = CsvImport.GetDate<BaseFunctionExplainTemplate>(explainStr.text);
            foreach (BaseFunctionExplainTemplate item in _functionExplain)
            {
                // The duplicate check and the error message both use m_ExplainId. For two rows
                // with m_ExplainId 10, only the first is stored.
                if (!functionExplain.ContainsKey(item.m_ExplainId))
                {
                    functionExplain.Add(item.m_ExplainId, item); 
                }
                else
                {
                    Debug.LogError("error:" + item.m_ExplainId);
                }
            }
        }
        else
        {
            Debug.LogError("explainAsset为空");
        }

        TextAsset pvpskillStr = (TextAsset)Resources.Load("TxtObjects/" + pvpskillName, typeof(TextAsset));
        if (pvpskillStr != null)
        {
            _pvpskill = CsvImport.GetDate<BasePvpSkillTemplate>(pvpskillStr.text);
            foreach (BasePvpSkillTemplate item in _pvpskill)
            {
                if (!pvpskill.ContainsKey(item.m_Id))
                {
                    pvpskill.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("pvpskill为空");
        }
        TextAsset pvpAwardStr = (TextAsset)Resources.Load("TxtObjects/" + pvpAwardName, typeof(TextAsset));
        if (pvpAwardStr != null)
        {
            _pvpAward = CsvImport.GetDate<BasePvpAwardTemplate>(pvpAwardStr.text);
            foreach (BasePvpAwardTemplate item in _pvpAward)
            {
                if (!pvpAward.ContainsKey(item.m_Id))
                {
                    pvpAward.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("pvpskill为空");
        }

        // The welfare table is read from the asset named by welfareName, base_onlineawards.
        // Pointing it at another asset means changing that string, not the field.
        TextAsset welfareStr = (TextAsset)Resources.Load("TxtObjects/" + welfareName, typeof(TextAsset));
        if (welfareStr != null)
        {
            _welfare = CsvImport.GetDate<BasewelfareTemplate>(welfareStr.text);
            foreach (BasewelfareTemplate item in _welfare)
            {
                if (!welfare.ContainsKey(item.m_Id))
                {
                    welfare.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("welfare为空");
        }

        TextAsset placeStr = (TextAsset)Resources.Load("TxtObjects/" + placeName, typeof(TextAsset));
        if (placeStr != null)
        {
            _place = CsvImport.GetDate<BasePlaceTemplate>(placeStr.text);
            foreach (BasePlaceTemplate item in _place)
            {
                if (!place.ContainsKey(item.m_Id))
                {
                    place.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("placeAsset为空");
        }

        TextAsset typemodelStr = (TextAsset)Resources.Load("TxtObjects/" + typemodelName, typeof(TextAsset));
        if (typemodelStr != null)
        {
            _typemodel = CsvImport.GetDate<BaseTypemodelTemplate>(typemodelStr.text);
            foreach (BaseTypemodelTemplate item in _typemodel)
            {
                if (!typemodel.ContainsKey(item.m_Id))
                {
                    typemodel.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("typemodel为空");
        }

        TextAsset dailyrankStr = (TextAsset)Resources.Load("TxtObjects/" + DailyrankName, typeof(TextAsset));
        if (dailyrankStr != null)
        {
            _dailyrank = CsvImport.GetDate<BaseDailyrankTemplate>(dailyrankStr.text);
            foreach (BaseDailyrankTemplate item in _dailyrank)
            {
                if (!dailyrank.ContainsKey(item.m_Id))
                {
                    dailyrank.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("dailyrank为空");
        }

        // The item, city and suit tables load in that order, which differs from their field order.
        // Since none of them reads another's data, this only changes the order of any log lines.
        TextAsset ItemStr = (TextAsset)Resources.Load("TxtObjects/" + ItemName, typeof(TextAsset));
        if (ItemStr != null)
        {
            _Item = CsvImport.GetDate<BaseItemTemplate>(ItemStr.text);
            foreach (BaseItemTemplate item in _Item)
            {
                // The loop variable item hides the field of the same name, so this.item is needed
                // to reach the item dictionary here.
                if (!this.item.ContainsKey(item.m_Id))
                {
                    this.item.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("Item为空");
        }


        TextAsset CopyCityStr = (TextAsset)Resources.Load("TxtObjects/" + CopyCityName, typeof(TextAsset));
        if (CopyCityStr != null)
        {
            _copycity = CsvImport.GetDate<BaseCopyCityTemplate>(CopyCityStr.text);
            foreach (BaseCopyCityTemplate item in _copycity)
            {
                if (!copycity.ContainsKey(item.m_Id))
                {
                    copycity.Add(item.m_Id, item);
                    // This check runs only for rows whose m_Id was new, and it records only the
                    // first such row per m_area. For city rows (id 101, area 1), (id 102, area 1)
                    // and (id 201, area 2), copycity_Type ends as {1: 101, 2: 201}, while copycity
                    // holds all three.
                    if (!copycity_Type.ContainsKey(item.m_area))
                    {
                        copycity_Type.Add(item.m_area,item.m_Id);
                    }
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("copycity为空");
        }

        TextAsset SuitStr = (TextAsset)Resources.Load("TxtObjects/" + SuitName, typeof(TextAsset));
        if (SuitStr != null)
        {
            _Suit = CsvImport.GetDate<BaseSuitTemplate>(SuitStr.text);
            foreach (BaseSuitTemplate item in _Suit)
            {
                if (!Suit.ContainsKey(item.m_Id))
                {
                    Suit.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("Suit为空");
        }

        TextAsset StageStr = (TextAsset)Resources.Load("TxtObjects/" + StageName, typeof(TextAsset));
        if (StageStr != null)
        {
            _stage = CsvImport.GetDate<BaseStageTemplate>(StageStr.text);
            foreach (BaseStageTemplate item in _stage)
            {
                // Stage rows are keyed by m_area. For rows with areas 1, 1 and 2, the keys are 1
                // and 2, the second area-1 row is dropped, and "error:1" is logged.
                if (!stage.ContainsKey(item.m_area))
                {
                    stage.Add(item.m_area, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_area);
                }
            }
        }
        else
        {
            Debug.LogError("stage为空");
        }

        TextAsset refineStr = (TextAsset)Resources.Load("TxtObjects/" + refineName, typeof(TextAsset));
        if (refineStr != null)
        {
            _refine = CsvImport.GetDate<BaseRefineTemplate>(refineStr.text);
            foreach (BaseRefineTemplate item in _refine)
            {
                if (!refine.ContainsKey(item.m_Id))
                {
                    refine.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("refine为空");
        }


        // Each remaining block stands alone: a missing reward asset only logs its error and does
        // not stop limit, mark, vip or the later tables from loading.
        TextAsset rewardStr = (TextAsset)Resources.Load("TxtObjects/" + rewardName, typeof(TextAsset));
        if (rewardStr != null)
        {
            _reward = CsvImport.GetDate<BaseRewardTemplate>(rewardStr.text);
            foreach (BaseRewardTemplate item in _reward)
            {
                if (!reward.ContainsKey(item.m_Id))
                {
                    reward.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("reward为空");
        }

        TextAsset limitStr = (TextAsset)Resources.Load("TxtObjects/" + limitName, typeof(TextAsset));
        if (limitStr != null)
        {
            _limit = CsvImport.GetDate<BaseLimitTemplate>(limitStr.text);
            foreach (BaseLimitTemplate item in _limit)
            {
                if (!limit.ContainsKey(item.m_Id))
                {
                    limit.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("limit为空");
        }
        TextAsset markStr = (TextAsset)Resources.Load("TxtObjects/" + markName, typeof(TextAsset));
        if (markStr != null)
        {
            _mark = CsvImport.GetDate<BaseMarkTemplate>(markStr.text);
            foreach (BaseMarkTemplate item in _mark)
            {
                if (!mark.ContainsKey(item.m_Id))
                {
                    mark.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("mark为空");
        }

        TextAsset vipStr = (TextAsset)Resources.Load("TxtObjects/" + vipName, typeof(TextAsset));
        if (vipStr != null)
        {
            // Vip rows are kept whole in _vip and indexed by m_Id in the vip dictionary.
            _vip = CsvImport.GetDate<BaseVipTemplate>(vipStr.text);
            foreach (BaseVipTemplate item in _vip)
            {
                if (!vip.ContainsKey(item.m_Id))
                {
                    vip.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("mark为空");
        }

        TextAsset examStr = (TextAsset)Resources.Load("TxtObjects/" + examName, typeof(TextAsset));
        if (examStr != null)
        {
            // Exam rows go into _exam and the exam dictionary by m_Id. If the asset is missing,
            // both keep their previous values.
            _exam = CsvImport.GetDate<BaseExamTemplate>(examStr.text);
            foreach (BaseExamTemplate item in _exam)
            {
                if (!exam.ContainsKey(item.m_Id))
                {
                    exam.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("mark为空");
        }

        TextAsset giftStr = (TextAsset)Resources.Load("TxtObjects/" + giftName, typeof(TextAsset));
        if (giftStr != null)
        {
            _gift = CsvImport.GetDate<BaseGiftTemplate>(giftStr.text);
            foreach (BaseGiftTemplate item in _gift)
            {
                if (!gift.ContainsKey(item.m_Id))
                {
                    gift.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("gift为空");
        }
        TextAsset rechargeStr = (TextAsset)Resources.Load("TxtObjects/" + rechargeName, typeof(TextAsset));
        if (rechargeStr != null)
        {
            _recharge = CsvImport.GetDate<BaseRechargeTemplate>(rechargeStr.text);
            // This loop's variable is named rc rather than item. It still keeps the first row per
            // m_Id and logs later repeats.
            foreach (BaseRechargeTemplate rc in _recharge)
            {
                if (!recharge.ContainsKey(rc.m_Id))
                {
                    recharge.Add(rc.m_Id, rc);
                }
                else
                {
                    Debug.LogError("error:" + rc.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("recharge为空");
        }
        TextAsset popularizeextendStr = (TextAsset)Resources.Load("TxtObjects/" + popularizeextendName, typeof(TextAsset));
        if (popularizeextendStr != null)
        {
            // This is the last table loaded. After it, every dictionary holds whatever its asset
            // supplied, or nothing new if its asset was missing.
            _popularizeextend = CsvImport.GetDate<BasePopularizeextend>(popularizeextendStr.text);
            foreach (BasePopularizeextend item in _popularizeextend)
            {
                if (!popularizeextend.ContainsKey(item.m_Id))
                {
                    popularizeextend.Add(item.m_Id, item);
                }
                else
                {
                    Debug.LogError("error:" + item.m_Id);
                }
            }
        }
        else
        {
            Debug.LogError("popularizeextendName为空");
        }
    }


    public void LoginAfterDeafAsset()
    {
    }
}
