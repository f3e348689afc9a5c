/*
 * Runs the staff recruitment window. It shows prices and free-hire countdowns for three
 * recruitment types, sends a hire request, and then plays a card-flip reveal of the result.
 * SetStaffRecruitmentData copies price data from ClientSocketData into the three button groups and
 * restarts the once-per-second SetFreeTime countdown. A hire click stores the count and type in
 * num and type, checks the Headhunters cost and sends the request.
 * AssignmentClickOpenCompleteRecruitment then reads the reply, adds the hired staff to the
 * company, builds the cards with SetCardInfo, and shows, covers and returns them. Each click
 * reveals the next real hire in order; after the last one, OpenToClientCardInfo turns the
 * untouched slots up with locally generated filler cards, and ClearStaffComInfo resets the shared
 * round state (CurrInfex, AllInfdex, chosen slots, effects).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Umeng;
using UnityEngine;

/// <summary>
/// The same instance serves both the price screen (FirstUI) and the result panel
/// (CompleteRecuitment). Because of that, num and type set by a hire click are still there when the
/// reply handler and the repeat button read them.
/// </summary>
public class StaffRecruitment : MonoBehaviour
{
    /// <summary>
    /// Root of the window. It is loaded on the first open and reused while it is non-null, and most
    /// FindChild paths in this class are relative to it.
    /// </summary>
    public GameObject RecruitmentObject;
    /// <summary>
    /// Employee-type icons, indexed by a staff template's m_type minus 2, so m_type values 2 to 5
    /// map to the four entries in order.
    /// </summary>
    public string[] empType = new[]
    {
        "icon1124","icon1125","icon1126","icon1127"
    };
    /// <summary>
    /// Card background sprites, indexed by grade minus 1 for grades 1 to 5.
    /// </summary>
    public string[] gradeType = new[]
    {
        "z_rw_bai","z_rw_lv","z_rw_lan","z_rw_zhi","z_rw_cheng"
    };

    /// <summary>
    /// Star count per grade, indexed by grade minus 1; each grade maps to its own number, so grade
    /// 4 shows four stars.
    /// </summary>
    public int[] gradeType_ = new[]
    {
        1,2,3,4,5
    };

    /// <summary>
    /// Reveal effect names, indexed by grade minus 3 clamped at zero: grades 1 to 3 use the first
    /// entry, grade 4 the second and grade 5 the third.
    /// </summary>
    public string[] gradeEffect = new[]
    {
        "effect1038","effect1022","effect1023"
    };

    /// <summary>
    /// Result panel holding the Card0 and Card1 rows. ClearStaffRecruitmentInfo sets it to null, so
    /// it is looked up again under the window on the next use.
    /// </summary>
    public GameObject CompleteRecuitment;

    public GameObject FirstUI;

    /// <summary>
    /// Shortage dialog shown by OpenStaffRecTip and hidden by its two buttons.
    /// </summary>
    public GameObject tip;

    /// <summary>
    /// 卡类型
    /// </summary>
    private List<cardType> cardInfo = new List<cardType>();

    /// <summary>
    /// 服务器返回的卡类型
    /// </summary>
    private List<cardType> serverCardInfo = new List<cardType>(); 
    /// <summary>
    /// 翻过的卡索引
    /// </summary>
    public int CurrInfex = 0 ;
    /// <summary>
    /// 总卡片数
    /// </summary>
    public int AllInfdex = 0;

    /// <summary>
    /// 客户端模拟 的卡
    /// </summary>
    private List<cardType> clientCardInfo = new List<cardType>(); 
    
    /// <summary>
    /// 已翻开的卡片对应
    /// </summary>
    public Dictionary<int, int> chooseCardList = new Dictionary<int, int>();

    /// <summary>
    /// 剩余的卡片列表
    /// </summary>
    public Dictionary<int,Staff> remainingCardList = new Dictionary<int, Staff>(); 

    /// <summary>
    /// 招聘次数
    /// </summary>
    private eRecruitmentNum num = eRecruitmentNum.none;

    /// <summary>
    /// 招聘类型
    /// </summary>
    private eRecruitmentType type = eRecruitmentType.none;

    /// <summary>
    /// Values 2 to 5 line up with the m_type minus 2 offset used to index empType.
    /// </summary>
    public enum EmployeeType
    {
        planning = 2,
        arts = 3,
        program = 4,
        market = 5
    }

    /// <summary>
    /// Values 1 to 5 equal the staff grade, which is how SetCardInfo keys its grade buckets.
    /// </summary>
    public enum cardColor
    {
        white = 1,
        green = 2,
        blue = 3,
        purple = 4,
        orange = 5
    }

    private int m_ngrade;
    /// <summary>
    /// Time of the last accepted card click, used by the debounce in ClickChooseCard.
    /// </summary>
    private float m_clickTime;
    /// <summary>
    /// Debounce window. At zero the check in ClickChooseCard never rejects a click, because
    /// Time.time never goes backwards, so the difference is never below zero.
    /// </summary>
    private float m_clickMaxTime = 0f;

    /// <summary>
    /// 卡类型
    /// </summary>
    public struct cardType
    {
        /// <summary>
        /// 员工运行id
        /// </summary>
        public int runningId;
        /// <summary>
        /// 员工模板id
        /// </summary>
        public int id;
        /// <summary>
        /// 0 服务器返回，1 客户端随机
        /// </summary>
        public int randomType;
        /// <summary>
        /// 卡类型（4种）
        /// </summary>
        public string type;  
        /// <summary>
        /// 卡人物名字
        /// </summary>
        public string roleName;
        /// <summary>
        /// 卡等级
        /// </summary>
        public int grade;   
        /// <summary>
        /// 卡质量（1,2,3,4,5）星
        /// </summary>
        public int quality_xing;   
        /// <summary>
        /// 卡质量的背景
        /// </summary>
        public string quality_bg;   
        /// <summary>
        /// 员工技能
        /// </summary>
        public List<int> jineng;  

        /// <summary>
        /// Display name copied from the template's m_name; SetUISpriteName_Name wraps it in a
        /// colour tag chosen by star count.
        /// </summary>
        public string CardName;
    }

    public class tipInfo
    {

        public string name;

        public string title;

        public int suxing1;

        public int suxing2;

        public int suxing3;

        public int jineng1ID;

        public int jineng2ID;

        public int jineng3ID;


    }

    /// <summary>
    /// Reveal effects keyed by reveal order (the CurrInfex value when the card was clicked). The
    /// keys therefore run 0, 1, 2 and so on, which lets ClearStaffComInfo walk them by count.
    /// </summary>
    private Dictionary<int, GameObject> effect = new Dictionary<int, GameObject>();
    /// <summary>
    /// Last hire reply copied from ClientSocketData. SetCardInfo treats its first len staffrec
    /// entries as the real hires.
    /// </summary>
    StaffRecruitment_Data.Read_StaffRecruitment_Data_Type TypeData = new StaffRecruitment_Data.Read_StaffRecruitment_Data_Type();

    /// <summary>
    /// Last price and free-time data. Its price array is read again later by the Headhunters cost
    /// check and by the repeat-hire button.
    /// </summary>
    StaffRecruitment_Data.Read_StaffRecruitment_Data_Interface data = new StaffRecruitment_Data.Read_StaffRecruitment_Data_Interface();

    /// <summary>
    /// Seconds left before a free single hire: index 0 is EmployeeReferrals, 1 is JobFair and 2 is
    /// Headhunters. SetFreeTime counts them down, and CloseUISetFreeTime writes them back to the
    /// shared data.
    /// </summary>
    int[] freeTime = new int[3];
    /// <summary>
    /// 随机卡类型 
    /// </summary>
    /// <param name="cards"></param>
    private void Shuffle(List<cardType> cards)
    {
        // Swaps each position with a random position anywhere in the list. Random.Range's int
        // upper bound is exclusive, so the partner index is 0 to Count-1. The list is shuffled in
        // place, and an empty list is left as it is.
        for (int i = 0; i < cards.Count; i++)
        {
            cardType swap = cards[i];           //交换堆里下标为i的位置卡号
            int randomNumber = UnityEngine.Random.Range(0, cards.Count);	  //产生一个随机数,扑克堆里的随机位置数
            cards[i] = cards[randomNumber];	   //打乱卡牌号
            cards[randomNumber] = swap;
        }
    }


    //打开招聘界面
    public void ClickOpenRecruitment()
    {
        // Editor builds load the prefab at once. Device builds must download the asset bundle
        // first, so they go through a coroutine.
        if (MainScripts.isEditor)
        {
            OpenRecruitment_editor();
        }
        else
        {
            StartCoroutine(OpenRecruitment_Ie());
        }
    }

    //在编辑器版当前used
    private void OpenRecruitment_editor()
    {
        if (RecruitmentObject == null)
        {
            // Loaded only while the reference is null; later opens reuse the same instance.
            LoadingResourceType.GetResourceLoad(out RecruitmentObject, "Windows/StaffRecruitment/StaffRecruitment",
                MainScripts.GetAnchor.transform, true);
        }
        // ClickCloseRecuitment hides Bg, so it is turned back on at each open.
        RecruitmentObject.transform.FindChild("Bg").gameObject.SetActive(true);
        RecruitmentObject.SetActive(true);

        // These lookups run only while a field is null, so a reference set in the Inspector or by
        // an earlier open is kept.
        if (CompleteRecuitment == null)
        {
        
            CompleteRecuitment = RecruitmentObject.transform.FindChild("StaffRecruitment/RecruitmentPanel").gameObject;
        }

        if (FirstUI == null)
        {
            FirstUI = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI").gameObject;
        }

        if (tip == null)
        {
            tip = RecruitmentObject.transform.FindChild("StaffRecruitment/tip").gameObject;
        }
        tip.SetActive(false);
   
        // The result panel starts hidden; only AssignmentClickOpenCompleteRecruitment shows it
        // again.
        CompleteRecuitment.SetActive(false);
        SetTitle(StaffrectTitleType.s_Text_zp);

        //To Server Get Card
        SetStaffRecruitmentData();
    }

    public void SetStaffRecruitmentData()
    {
        // Acts only when the price message is marked as recorded, and only while the window
        // exists, because every button group filled below lives under RecruitmentObject.
        if (ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.record == MessageRecord.record)
        {
            if (RecruitmentObject == null)
            {
                return;
            }
            bool isShowRemind = false;
            // Keeps this data so the later cost checks and the repeat-hire button read the same
            // prices that are shown now.
            data = ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface;
            for (int i = 0; i < data.price.Length; i++)
            {
                // Each type fills its own button group and its own countdown slot. A free time of
                // zero or less means a free single hire is ready, and any such type turns on the
                // reminder dot.
                switch (data.price[i].type)
                {
                    case eRecruitmentType.EmployeeReferrals:
                        SetEmployeeReferrals(data.price[i].onePrice, data.price[i].fivePrice);
                        freeTime[0] = data.price[i].FreeTime;
                        if (freeTime[0] <= 0)
                        {
                            isShowRemind = true;
                        }
                        break;
                    case eRecruitmentType.JobFair:
                        SetJobFair(data.price[i].onePrice, data.price[i].fivePrice);
                        freeTime[1] = data.price[i].FreeTime;

                        if (freeTime[1] <= 0)
                        {
                            isShowRemind = true;
                        }
                        break;
                    case eRecruitmentType.Headhunters:
                        SetHeadhunters(data.price[i].onePrice, data.price[i].fivePrice);
                        freeTime[2] = data.price[i].FreeTime;
                        if (freeTime[2] <= 0)
                        {
                            isShowRemind = true;
                        }
                        break;
                }

            }

            // The dot on the main screen's recruit button is shown when at least one type has a
            // free hire ready, and hidden otherwise.
            if (isShowRemind)
            {
                //开启小红点
                MainScripts.GetAnchor.transform.FindChild("MainPane/Buttom-Left-Btns/Btns/recruitBtn/newMessage").gameObject.SetActive(true);
            }
            else
            {
                MainScripts.GetAnchor.transform.FindChild("MainPane/Buttom-Left-Btns/Btns/recruitBtn/newMessage").gameObject.SetActive(false);
            }
            // Both coroutines were started by name, which is what lets StopCoroutine(string) end
            // them. Stopping before restarting SetFreeTime keeps a single countdown running on the
            // new values.
            StopCoroutine("SetFreeTime");
            Debug.Log("SetFreeTime....");
            StopCoroutine("CloseUIFreeTime");
            StartCoroutine("SetFreeTime");
        }
        
    }

    //真机打开招聘界面
    IEnumerator OpenRecruitment_Ie()
    {
        if (RecruitmentObject == null)
        {
            // Waits for the bundle download before instancing, so RecruitmentObject is valid for
            // the lookups below.
            yield return
                StartCoroutine(
                    MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
                        .DownLoadBundle(string.Empty, "StaffRecruitment", Resource_Type.Resource_Windows));
            RecruitmentObject =
                MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
                    .InstanceObject("StaffRecruitment", MainScripts.GetAnchor.transform, Resource_Type.Resource_Windows, true);

        }

        // Unlike the editor path, this one does not look up FirstUI or tip and does not turn Bg
        // on; those fields keep whatever they already hold.
        RecruitmentObject.SetActive(true);
        if (CompleteRecuitment == null)
        {
            CompleteRecuitment = RecruitmentObject.transform.FindChild("StaffRecruitment/RecruitmentPanel").gameObject;
        }

        CompleteRecuitment.SetActive(false);
        SetTitle(StaffrectTitleType.s_Text_zp);

        SetStaffRecruitmentData();
    }

    /// <summary>
    /// Fills the EmployeeReferrals button group. At VIP level 2 or above, the five-hire price
    /// labels are hidden in favour of the Vip node, and the coin icon moves from x 105 to 115.
    /// </summary>
    private void SetEmployeeReferrals(int one_price,int five_price)
    {
        
        Transform parent = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI/EmployeeReferrals");
       
        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 2)
        {
            parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("RecruitmentN").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("RecruitmentN2").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("Vip").gameObject.SetActive(true);
            parent.FindChild("HiringFive/coin").localPosition= new Vector3(115f,-24.9f,0f);

        }
        else
        {
            parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("RecruitmentN").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("RecruitmentN2").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("Vip").gameObject.SetActive(false);
            parent.FindChild("HiringFive/coin").localPosition = new Vector3(105f, -24.9f, 0f);
        }
        
        // Prices are shown in units of ten thousand: 50000 becomes 5, so the label reads 5万.
        // AssignmentClickOpenCompleteRecruitment later strips 万 from this text to parse the
        // amount.
        parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text = ConversionMillion(one_price) + "万"; ;

        parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").GetComponent<UILabel>().text = ConversionMillion(five_price) + "万";

        // Keeps the countdown label for SetFreeTime, which waits until all three of these labels
        // are set.
        EmployeeReferralsFreeTime=parent.FindChild("time/time").GetComponent<UILabel>();
    }

    /// <summary>
    /// Same layout as SetEmployeeReferrals, applied to the JobFair group, including the
    /// ten-thousand price format.
    /// </summary>
    private void SetJobFair(int one_price, int five_price)
    {
        Transform parent = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI/JobFair");

        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 2)
        {
            parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("RecruitmentN").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("RecruitmentN2").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("Vip").gameObject.SetActive(true);
            parent.FindChild("HiringFive/coin").localPosition = new Vector3(115f, -24.9f, 0f);
        }
        else
        {
            parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("RecruitmentN").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("RecruitmentN2").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("Vip").gameObject.SetActive(false);
            parent.FindChild("HiringFive/coin").localPosition = new Vector3(105f, -24.9f, 0f);
        }

        parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text = ConversionMillion(one_price) + "万"; ;
       
        parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").GetComponent<UILabel>().text = ConversionMillion(five_price) + "万";

        JobFairFreeTime = parent.FindChild("time/time").GetComponent<UILabel>();
    }

    /// <summary>
    /// Same as the other two groups, except that prices are written as plain numbers. The analytics
    /// parse therefore reads the raw amount for Headhunters.
    /// </summary>
    private void SetHeadhunters(int one_price, int five_price)
    {
        Transform parent = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI/Headhunters");

        if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 2)
        {
            parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("RecruitmentN").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("RecruitmentN2").gameObject.SetActive(false);
            parent.FindChild("HiringFive").FindChild("Vip").gameObject.SetActive(true);
            parent.FindChild("HiringFive/coin").localPosition = new Vector3(115f, -24.9f, 0f);
        }
        else
        {
            parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("RecruitmentN").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("RecruitmentN2").gameObject.SetActive(true);
            parent.FindChild("HiringFive").FindChild("Vip").gameObject.SetActive(false);
            parent.FindChild("HiringFive/coin").localPosition = new Vector3(105f, -24.9f, 0f);
        }

        parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text = one_price.ToString();

        parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").GetComponent<UILabel>().text = five_price.ToString();

        HeadhuntersFreeTime = parent.FindChild("time/time").GetComponent<UILabel>();
    }

  

    /// <summary>
    /// 通过收到服务器指令 开启最终招聘页面
    /// </summary>
    public void AssignmentClickOpenCompleteRecruitment()
    {
        Debug.Log(".........." + num + "type:" + type);
        // Reads the hire reply. A results value of 1 counts as a failure and returns before any
        // staff is added or the panel is shown.
        TypeData = ClientSocketData.recruitmentData.readStaffRecruitmentDataType;
        if (TypeData.results == 1)
        {
            Debug.LogError("AssignmentClickOpenCompleteRecruitment is fail...");
            return;
        }
        // ClearStaffRecruitmentInfo may have cleared the panel reference, so it is found again
        // here.
        if (CompleteRecuitment == null)
        {
            
            CompleteRecuitment = RecruitmentObject.transform.FindChild("StaffRecruitment/RecruitmentPanel").gameObject;
        }

        //招聘成功后就加进去
        for (int i = 0; i < TypeData.staffrec.Count; i++)
        {
           // Every hired staff joins the company before any card is shown, so the company state
           // does not wait for the reveal animation.
           MainScripts.playDataManage.company.AddNewStaff(TypeData.staffrec[i].Runningid,TypeData.staffrec[i].staffid, TypeData.staffrec[i].jinengID);
        }
     
        FirstUI.SetActive(false);
        CompleteRecuitment.SetActive(true);

        // SetCardInit turns every card face up and shows its fields.
        // ShowCompleteRecuitmentButton(false) hides OK and the repeat button, and
        // CloseShowSkillInfo hides the skill icons, so each round starts from the same panel
        // state.
        SetCardInit();

        ShowCompleteRecuitmentButton(false);

        CloseShowSkillInfo();
        // num was set by the hire click. A single hire shows only the Card0 row and builds five
        // cards, one of them real. A five-hire shows both rows and builds ten, and AllInfdex
        // counts the real hires in the reply.
        switch (num)
        {
            case eRecruitmentNum.one:     
                CompleteRecuitment.transform.FindChild("Card1").gameObject.SetActive(false);
                CompleteRecuitment.transform.FindChild("Card0").localPosition = Vector3.zero;
                CompleteRecuitment.transform.FindChild("vipTips").gameObject.SetActive(false);
                AllInfdex = 1;
                // eRecruitmentNum.five here means five cards for the one visible row: the real
                // hire plus four local fillers.
                SetCardInfo(eRecruitmentNum.five);
                break;
            case eRecruitmentNum.five:
                CompleteRecuitment.transform.FindChild("Card1").gameObject.SetActive(true);
                CompleteRecuitment.transform.FindChild("Card1").localPosition = new Vector3(0f,-100f,0f);
                CompleteRecuitment.transform.FindChild("Card0").localPosition = new Vector3(0f, 100f, 0f);
                if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 2)
                {
                    CompleteRecuitment.transform.FindChild("vipTips").gameObject.SetActive(true);
                }
                else
                {
                    CompleteRecuitment.transform.FindChild("vipTips").gameObject.SetActive(false);
                }
                // AllInfdex is the number of clicks the player gets before the rest of the cards
                // are revealed automatically.
                AllInfdex = TypeData.staffrec.Count;//招聘了几个
                Debug.LogError("AllInfdex"+AllInfdex);
                // Ten cards fill both rows of five; entries past TypeData.len are local fillers.
                SetCardInfo(eRecruitmentNum.ten);
                break;
        }

        // The counter reads revealed over total, for example 0/5 now and 1/5 after the first
        // click.
        CompleteRecuitment.transform.FindChild("Num").GetComponent<UILabel>().text = "0/" + AllInfdex;

        // StartCoroutine returns at the first wait, so SetAllCardInfo below paints the faces
        // during the one-second pause before torCover turns them over. The whole cover sequence
        // takes about 2.3 seconds of waits (1 + 0.5 + 0.5 + 0.3), and clicks are blocked
        // throughout.
        StartCoroutine(torCover(1f));

        SetAllCardInfo();

        // The panel title follows the recruitment type of this round.
        switch (type)
        {
            case eRecruitmentType.EmployeeReferrals:
                SetTitle(StaffrectTitleType.z_Text_pt);
                break;
            case eRecruitmentType.Headhunters:
                SetTitle(StaffrectTitleType.z_Text_dj);
                break;
            case eRecruitmentType.JobFair:
                SetTitle(StaffrectTitleType.s_Text_gj);
                break;
        }

        // Sends one analytics event per type and count. The spend amount is parsed back out of the
        // price label with 万 removed. A single hire whose label reads the free text written by
        // SetFree is not reported as spending.
        if (type == eRecruitmentType.EmployeeReferrals)
        {
            Transform parent = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI/EmployeeReferrals");
            if (num == eRecruitmentNum.one)
            {
                Umeng.Analytics.Event("button4");
                if (parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text != "免 费")
                {
                    string resourceNum = parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text;
                    Umeng.GA.Use("1016", 1, double.Parse(resourceNum.Replace("万", string.Empty)));
                }
            }
            else
            {
                Umeng.Analytics.Event("button3");
                string resourceNum = parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").GetComponent<UILabel>().text;
                Umeng.GA.Use("1016", 1, double.Parse(resourceNum.Replace("万", string.Empty)));
            }
        }
        else if (type == eRecruitmentType.JobFair)
        {
            Transform parent = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI/JobFair");
            if (num == eRecruitmentNum.one)
            {
                Umeng.Analytics.Event("button6");
                if (parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text != "免 费")
                {
                    string resourceNum = parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text;
                    Umeng.GA.Use("1016", 1, double.Parse(resourceNum.Replace("万", string.Empty)));
                }
            }
            else
            {
                Umeng.Analytics.Event("button5");
                string resourceNum = parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").GetComponent<UILabel>().text;
                Umeng.GA.Use("1016", 1, double.Parse(resourceNum.Replace("万", string.Empty)));
            }
        }
        else if (type == eRecruitmentType.Headhunters)
        {
            Transform parent = RecruitmentObject.transform.FindChild("StaffRecruitment/FirstUI/Headhunters");
            if (num == eRecruitmentNum.one)
            {
                Umeng.Analytics.Event("button8");
                if (parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text != "免 费")
                {
                    string resourceNum = parent.FindChild("HiringOne").FindChild("RecruitmentMonery").GetComponent<UILabel>().text;
                    // Headhunters spend goes through Buy with its own item id, and its label holds
                    // the plain amount.
                    Umeng.GA.Buy("2012", 1,double.Parse(resourceNum.Replace("万",string.Empty)));
                }
            }
            else
            {
                Umeng.Analytics.Event("button7");
                string resourceNum = parent.FindChild("HiringFive").FindChild("RecruitmentNMonery").GetComponent<UILabel>().text;
                Umeng.GA.Buy("2012", 1, double.Parse(resourceNum.Replace("万", string.Empty)));
            }
        }
    }

  

    /// <summary>
    /// Card click handler, wired by its UIGameButtonMessage index. It reveals the next real hire,
    /// opens a staff file for a card already revealed, or opens a filler's file once the round is
    /// over.
    /// </summary>
    private void ClickChooseCard(GameObject num)
    {
        // Debounce; with m_clickMaxTime at zero, no click is rejected.
        if (Time.time - m_clickTime < m_clickMaxTime) return;
		
        m_clickTime = Time.time;
        int index = num.GetComponent<UIGameButtonMessage>().index;
        Debug.Log("index:" + index + "CurrInfex:" + CurrInfex + "AllInfdex:" + AllInfdex);
        // A slot the player already turned opens the hired staff's file instead of revealing
        // another card.
        if (chooseCardList.ContainsKey(index))
        {
            ClickOpenTipInfo(index);
            return;
        }
        // After all real hires are shown, clicks only open a filler's file, and only when the
        // card's y rotation is zero, that is after torOpen has finished turning it face up.
        if (CurrInfex >= AllInfdex)
        {
            if (num.transform.localEulerAngles.y != 0f)
            {
                return;
            }
            if (remainingCardList.ContainsKey(index))
            {
                MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(remainingCardList[index],false);
            }
            return;
        }
   
        // Reveal order, not the clicked slot, picks the card: the next entry of serverCardInfo is
        // shown whichever slot is clicked. Its grade picks the effect and the sound: grade 5 gives
        // 5 - 3 = 2, so effect1023 and music1019, while grades 3 and below give 0.
        int curr = serverCardInfo[CurrInfex].grade - 3 > 0 ? serverCardInfo[CurrInfex].grade - 3 : 0;
        string effectSpriteName = gradeEffect[curr];

        eMusicState currstate=eMusicState.music1017;
       
       
        switch (curr)
        {
            case 0:
	            currstate = eMusicState.music1017;
                break;
            case 1:
                currstate = eMusicState.music1018;
                break;
            case 2:
                currstate = eMusicState.music1019;
                break;
        }
        MainScripts.musicManage.PlaySingleMusic(currstate);

        // The effect loads asynchronously. It is stored under CurrInfex before the increment, the
        // same value saved in chooseCardList, so ClickOpenTipInfo can find it again.
        StartCoroutine(LoadEffect(CurrInfex, effectSpriteName, num.transform.position));
        //次数加一
        chooseCardList.Add(index, CurrInfex);
        // CurrInfex is incremented before torOpen, which takes it as a 1-based count and shows
        // serverCardInfo[count - 1].
        CurrInfex++;
        CompleteRecuitment.transform.FindChild("Num").GetComponent<UILabel>().text = CurrInfex + "/" + AllInfdex;

        StartCoroutine(torOpen(num, 1f, CurrInfex, serverCardInfo));

        // The last real reveal starts the automatic reveal of the remaining slots.
        if (CurrInfex == AllInfdex)
        {
            //超过招聘次数将返回其余的卡片信息
            StartCoroutine(OpenToClientCardInfo());
        }
    }

    /// <summary>
    /// Hire button handler. The button's name sets the count and its parent's name sets the type,
    /// and both are kept for the reply handler and the repeat button.
    /// </summary>
    private void ClickOpenCompleteRecruitment(GameObject obj)
    {
        Debug.Log(obj.name);
        switch (obj.name)
        {
            case "HiringOne":
                num = eRecruitmentNum.one;
                // A single-hire click lets SetFreeTime request fresh price data again once a free
                // time has run out.
                isSendFreeTime = false;
                break;
            case "HiringFive":
                num = eRecruitmentNum.five;
                break;
        }
        string recruitmentObjectName = obj.transform.parent.name;
        switch (recruitmentObjectName)
        {
            case "EmployeeReferrals":
                type = eRecruitmentType.EmployeeReferrals;
                break;
            case "Headhunters":
                type = eRecruitmentType.Headhunters;
                break;
            case "JobFair":
                type = eRecruitmentType.JobFair;
                break;
        }

        // Only Headhunters is checked against the owned CompanyMasonry amount: the five-hire price
        // always, and the single price only while its free time is above zero. Other types keep a
        // required amount of zero, so they always pass. For example, owning 300 against a
        // five-hire price of 500 opens the tip and sends nothing.
        long Masonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];//拥有
        long Masonry_1 = 0;
        if (type == eRecruitmentType.Headhunters)
        {
            for (int i = 0; i < data.len; i++)
            {
                if (data.price[i].type == eRecruitmentType.Headhunters)
                {
                    if (num == eRecruitmentNum.five)
                    {
                        Masonry_1 = data.price[i].fivePrice;
                    }
                    else if (data.price[i].FreeTime > 0)
                    {
                        Masonry_1 = data.price[i].onePrice;
                    }
                }
            }

        }
        if (Masonry < Masonry_1)
        {
            OpenStaffRecTip();
            return;
        }
        StaffRecruitment_Data.Write_StaffRecruitment_Data_Type type_ = new StaffRecruitment_Data.Write_StaffRecruitment_Data_Type()
        {
            m_ntype = type,
            num = num,
        };
        // Sends the hire request. The result panel opens later, when
        // AssignmentClickOpenCompleteRecruitment reads the reply.
        ClientSocketData.recruitmentData.SendStaffRecruitment_Date_Type(18, 1, type_, ClientSocketData.clientTcp.clientTcp.writeCache);
    }

    /// <summary>
    /// 再次预约 *现已经有该功能*
    /// </summary>
    private void ClickOpenCompleteRecruitmentAgane()
    {
        // Repeats the last hire with the stored num and type, using the same Headhunters cost rule
        // as ClickOpenCompleteRecruitment.
        long Masonry = MainScripts.playDataManage.company.companyInfo.companyResource[CompanyResource.CompanyMasonry];//拥有
        long Masonry_1 = 0;
        if (type == eRecruitmentType.Headhunters)
        {
            for (int i = 0; i < data.len; i++)
            {

                if (data.price[i].type == eRecruitmentType.Headhunters)
                {
                    if (num == eRecruitmentNum.five)
                    {
                        Masonry_1 = data.price[i].fivePrice;
                    }
                    else if (data.price[i].FreeTime > 0)
                    {
                        Masonry_1 = data.price[i].onePrice;
                    }
                }
            }

        }
        if (Masonry < Masonry_1)
        {
            OpenStaffRecTip();
            return;
        }
        StaffRecruitment_Data.Write_StaffRecruitment_Data_Type type_ = new StaffRecruitment_Data.Write_StaffRecruitment_Data_Type()
        {
            m_ntype = type,
            num = num,
        };
        // Round state is reset right after sending, so the next reply starts with CurrInfex and
        // AllInfdex at zero and with no effects or chosen slots left over.
        ClientSocketData.recruitmentData.SendStaffRecruitment_Date_Type(18, 1, type_, ClientSocketData.clientTcp.clientTcp.writeCache);
        //重置所有数据
        ClearStaffComInfo(true);        
    }


    /// <summary>
    /// Closes the result panel and goes back to the price screen. The switch is delayed 0.2 seconds
    /// by SetCompleteRecuitmentState.
    /// </summary>
    private void ClickCloseCompleteRecuitment()
    {
        if (CompleteRecuitment == null)
        {
            Debug.LogError("CompleteRecuitment is null");
            return;
        }
        ClearStaffComInfo();
        SetTitle(StaffrectTitleType.s_Text_zp);

        // Started by name so that it can stop itself by name.
        StartCoroutine("SetCompleteRecuitmentState");
        
    }
    /// <summary>
    /// After a short wait, shows FirstUI, hides the panel and resets the cards face up for the next
    /// round.
    /// </summary>
    IEnumerator SetCompleteRecuitmentState()
    {
        yield return new WaitForSeconds(0.2f);
        FirstUI.SetActive(true);
        CompleteRecuitment.SetActive(false);
        SetCardInit();
        StopCoroutine("SetCompleteRecuitmentState");
    }

    /// <summary>
    /// Closes the whole window. It clears round state, releases the window resource, stops the
    /// countdown and hands the remaining free times back to the shared data.
    /// </summary>
    private void ClickCloseRecuitment()
    {
        ClearStaffRecruitmentInfo();

        MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DestroyResource(RecruitmentObject, Resource_Type.Resource_Effect);
        StopCoroutine("SetFreeTime");
        // The local countdown values are written back into the shared price data, so
        // SetStaffRecruitmentData reads them on the next open. CloseUIFreeTime then applies one
        // more one-second tick.
        CloseUISetFreeTime();
        StartCoroutine("CloseUIFreeTime");
        RecruitmentObject.transform.FindChild("Bg").gameObject.SetActive(false);
    }



    /// <summary>
    /// 发牌
    /// </summary>
    /// <param name="card0"></param>
    /// <param name="card1"></param>
    /// <param name="dur"></param>
    private void RandomReturn(Transform card0, Transform card1,float dur,
        Vector3[] pos0, Vector3[] pos1)
    {
        // Tweens each card back to the position saved for it in pos0 and pos1. Card1 moves only
        // for a five-hire, because its row is hidden otherwise. Neither array may have more
        // entries than its row has children.
        for (int i = 0; i < pos0.Length; i++)
        {
            Transform childCard = card0.GetChild(i);
            TweenPosition.Begin(childCard.gameObject, dur, pos0[i]);
        }

        switch (num)
        {
            case eRecruitmentNum.five:
                for (int i = 0; i < pos1.Length; i++)
                {
                    Transform childCard = card1.GetChild(i);
                    TweenPosition.Begin(childCard.gameObject, dur, pos1[i]);
                }
                break;
        }
    }
    /// <summary>
    /// 翻卡
    /// </summary>
    /// <param name="card0"></param>
    /// <param name="card1"></param>
    /// <param name="dur"></param>
    private void RandomUpset(Transform card0,Transform card1,float dur)
    {
        // Gathers the cards at the panel centre. In Card0's local space, -card0.localPosition is
        // the parent's origin when Card0 has unit scale.
        Vector3 to = -card0.localPosition;
        int card0Len = card0.childCount;
        for (int i = 0; i < card0Len; i++)
        {
            Transform childCard = card0.GetChild(i);
            TweenPosition.Begin(childCard.gameObject, dur, to);
        }


        switch (num)
        {
            case eRecruitmentNum.five:
                // The Card1 target is offset by Card0's position and by the absolute Card1
                // position, both divided by Card0's scale. With Card0 at (0,100), Card1 at
                // (0,-100) and scale 1: (0,-100) + (0,100) + (0,100) = (0,100), which is the panel
                // origin seen from Card1.
                Vector3 card0Dur = card0.localPosition / card0.localScale.x;
                Vector3 card1Dur = card1.localPosition / card0.localScale.x;
                int card1Len = card1.childCount;
                for (int i = 0; i < card1Len; i++)
                {
                    Transform childCard = card1.GetChild(i);

                    TweenPosition.Begin(childCard.gameObject, dur, to + card0Dur + new Vector3(Mathf.Abs(card1Dur.x), Mathf.Abs(card1Dur.y), Mathf.Abs(card1Dur.z)));
                }
                break;
        }
      
    }

    /// <summary>
    /// 重置卡片朝向并显示信息
    /// </summary>
    private void SetCardInit()
    {
        // Turns every card face up (rotation zero), hides the chosen marker and enables all face
        // fields.
        Transform Card0 = CompleteRecuitment.transform.FindChild("Card0");
        int card0Len = Card0.childCount;

        Transform Card1 = CompleteRecuitment.transform.FindChild("Card1");
        // Card1's loop uses Card0's child count, so both rows are expected to hold the same number
        // of cards; the same pattern appears in the other row walkers.
        int card1Len = Card0.childCount;

        for (int i = 0; i < card0Len; i++)
        {
            Card0.GetChild(i).eulerAngles = Vector3.zero;
        }

        for (int i = 0; i < card1Len; i++)
        {
            Card1.GetChild(i).eulerAngles = Vector3.zero;
        }
        //查利用关掉的状态，确保下次开启隐藏
        SetAllChoosebgShow();

        SetShowInfo(true);
    }

    /// <summary>
    /// 翻转
    /// </summary>
    /// <param name="tran"></param>
    /// <param name="dur"></param>
    /// <param name="to"></param>
    private void flip(Transform tran, float dur, Vector3 to)
    {
        // Adds a TweenRotation when the card has none, then tweens to the given Euler angles; y
        // 180 shows the back and 0 the face.
        TweenRotation flip = tran.GetComponent<TweenRotation>();
        if (flip == null)
        {
            flip = tran.gameObject.AddComponent<TweenRotation>();
        }
        Quaternion a = Quaternion.Euler(to);
        TweenRotation.Begin(tran.gameObject, dur, a);
    }

    /// <summary>
    /// 单独翻卡
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="dur"></param>
    /// <param name="count"></param>
    /// <param name="type"></param>
    private IEnumerator torOpen(GameObject obj, float dur,int count,List<cardType> type)
    {
        // Turns the card face up over half the duration with its collider off. The face data is
        // swapped in after that half, once the card has turned away from its back.
        flip(obj.transform,dur/2, new Vector3(0f, 0f, 0f));
        SetBoxCollider(obj.transform, false);
        yield return new WaitForSeconds(dur/2);
        // Undoes the mirrored bg scale set by torCover, now that the card is seen from the front.
        obj.transform.FindChild("bg").localScale=new Vector3(1f,1f,1f);
        // count is 1-based, so the card shows type[count - 1].
        SetOpenUISpriteName_Child(obj, count, type);
        // The chosen marker appears only on cards drawn from serverCardInfo, which are the real
        // hires; filler cards stay unmarked.
        SetOneChoosebgShow(obj.transform.FindChild("choosebg"),type==serverCardInfo?true:false);
        // Once every real card is out, the end buttons appear 0.5 seconds after the collider
        // returns. Filler reveals take this branch too, because they run after CurrInfex has
        // reached AllInfdex.
        if (CurrInfex == AllInfdex)
        {
            yield return new WaitForSeconds(dur);
            SetBoxCollider(obj.transform, true);
            yield return new WaitForSeconds(0.5f);
            ShowCompleteRecuitmentButton(true);
        }
        else
        {
            yield return new WaitForSeconds(dur);
            SetBoxCollider(obj.transform, true);
        }

    }

    /// <summary>
    /// 翻卡盖上去
    /// </summary>
    /// <param name="dur"></param>
    private IEnumerator torCover(float dur)
    {
        // Shows the painted faces for dur seconds, then flips every card face down and greys it,
        // gathers them at the centre, and sends each card back to where it started.
        Transform card0 = CompleteRecuitment.transform.FindChild("Card0");
        int len0 = card0.childCount;

        Transform card1 = CompleteRecuitment.transform.FindChild("Card1");
        // len1 is taken from Card0, as in the other row walkers.
        int len1 = card0.childCount;


        // Colliders stay off for the whole sequence, so no card can be clicked while it moves.
        SetBoxCollider_child(card0, false);
        SetBoxCollider_child(card1, false);


        Vector3[] posCard0 = new Vector3[len0];
        Vector3[] posCard1 = new Vector3[len1];


        yield return new WaitForSeconds(dur);
        for (int i = 0; i < len0; i++)
        {
            flip(card0.GetChild(i), 0.2f, new Vector3(0f, 180f, 0f));
            SetShowInfo_Once(card0.GetChild(i), false);
        }
        switch (num)
        {
            case eRecruitmentNum.five:
                for (int i = 0; i < len1; i++)
                {
                    flip(card1.GetChild(i), 0.2f, new Vector3(0f, 180f, 0f));
                    SetShowInfo_Once(card1.GetChild(i), false);
                }
                break;
        }
        yield return new WaitForSeconds(0.5f);
        Vector3 pos = -card0.localPosition;
        for (int i = 0; i < len0; i++)
        {
            // A 180 degree turn about y mirrors the card, so bg gets a negative x scale to read
            // correctly from behind; torOpen sets it back to 1.
            card0.GetChild(i).FindChild("bg").localScale=new Vector3(-1f,1f,1f);
            // Positions are saved before the move so RandomReturn can put each card back.
            posCard0[i] = card0.GetChild(i).localPosition;
            Transform t = card0.GetChild(i);
            TweenPosition.Begin(t.gameObject, 0.2f, pos);
        }
        switch (num)
        {
            case eRecruitmentNum.five:
                Vector3 card0Dur = card0.localPosition / card0.localScale.x;
                Vector3 card1Dur = card1.localPosition / card0.localScale.x;
                for (int i = 0; i < len1; i++)
                {
                    card1.GetChild(i).FindChild("bg").localScale=new Vector3(-1f,1f,1f);
                    posCard1[i] = card1.GetChild(i).localPosition;
                    Transform t = card1.GetChild(i);

                    // Same gather offset as in RandomUpset, so both rows meet at the panel origin.
                    TweenPosition.Begin(t.gameObject, 0.2f, pos + card0Dur + new Vector3(Mathf.Abs(card1Dur.x), Mathf.Abs(card1Dur.y), Mathf.Abs(card1Dur.z)));
                }
                break;
        }

        yield return new WaitForSeconds(0.5f);
        // Each card goes back to its own saved spot; no two cards swap places.
        RandomReturn(card0, card1, 0.2f, posCard0, posCard1);
        yield return new WaitForSeconds(0.3f);
        SetBoxCollider_child(card0, true);
        SetBoxCollider_child(card1, true);
    }

    /// <summary>
    /// 子节点开启碰撞检测
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="isOn"></param>
    private void SetBoxCollider_child(Transform obj,bool isOn)
    {
        // Children without a BoxCollider are left alone by SetBoxCollider.
        int curr = obj.childCount;
        for (int i = 0; i < curr; i++)
        {
            SetBoxCollider(obj.GetChild(i),isOn);
        }
    }

    /// <summary>
    /// 开启/关闭碰撞检测
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="isOn"></param>
    private void SetBoxCollider(Transform obj, bool isOn)
    {
        BoxCollider curr = obj.GetComponent<BoxCollider>();
        if (curr == null)
        {
            return;
        }
        curr.enabled = isOn;
    }


    /// <summary>
    /// Resets per-round state: destroys the reveal effects, empties the chosen and filler maps, and
    /// zeroes both counters. Effect keys are reveal orders 0 to n-1, so walking 0 to Count-1
    /// reaches each one.
    /// </summary>
    private void ClearStaffComInfo(bool agane=false)
    {

        //销毁已经创建的卡的特效
        for (int i = 0; i < effect.Count; i++)
        {
            if (effect.ContainsKey(i))
            {
                MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DestroyResource(effect[i], Resource_Type.Resource_Effect);
            }
        }
        effect.Clear();
        chooseCardList.Clear();
        remainingCardList.Clear();
        CurrInfex = 0;
        AllInfdex = 0;
    }
    /// <summary>
    /// Also drops the panel reference, so the next use looks it up again under the current window.
    /// </summary>
    private void ClearStaffRecruitmentInfo()
    {
        CompleteRecuitment = null;
        ClearStaffComInfo();
    }


    /// <summary>
    /// Paints the preview faces before they are covered. Shuffling cardInfo does not touch
    /// serverCardInfo or clientCardInfo, so the preview order has no effect on the reveal order.
    /// </summary>
    private void SetAllCardInfo()
    {
        Transform Card0 = CompleteRecuitment.transform.FindChild("Card0");
        int card0Len = Card0.childCount;

        Transform Card1 = CompleteRecuitment.transform.FindChild("Card1");
        int card1Len = Card0.childCount;
        //随机卡片类型
        Shuffle(cardInfo);

        // Preview faces get name, stars, role and type but no skills; skills appear only on
        // reveal.
        for (int i = 0; i < card0Len; i++)
        {

            SetUISpriteName_bg(Card0.GetChild(i), cardInfo[i].quality_bg);
            SetUISpriteName_Name(Card0.GetChild(i), cardInfo[i].CardName, cardInfo[i].quality_xing);
            SetUISpriteName_namebg(Card0.GetChild(i), string.Empty);
            SetUISpriteName_role(Card0.GetChild(i), cardInfo[i].roleName);
            SetUISpriteName_type(Card0.GetChild(i), cardInfo[i].type);
            SetUISpriteName_bgxing(Card0.GetChild(i), cardInfo[i].quality_xing);
        }
        // Card1 is painted only when there are more cards than one row holds. With rows of five, a
        // single hire's five cards fill Card0 alone, while a five-hire's ten put entries 5 to 9 on
        // Card1.
        if (cardInfo.Count > card1Len)
        {
            for (int i = 0; i < card1Len; i++)
            {
                SetUISpriteName_bg(Card1.GetChild(i), cardInfo[i + card1Len].quality_bg);
                SetUISpriteName_Name(Card1.GetChild(i), cardInfo[i + card1Len].CardName, cardInfo[i + card1Len].quality_xing);
                SetUISpriteName_namebg(Card1.GetChild(i), string.Empty);
                SetUISpriteName_role(Card1.GetChild(i), cardInfo[i + card1Len].roleName);
                SetUISpriteName_type(Card1.GetChild(i), cardInfo[i + card1Len].type);
                SetUISpriteName_bgxing(Card1.GetChild(i), cardInfo[i + card1Len].quality_xing);
            }
        }
    }

    /// <summary>
    /// 翻牌一瞬间显示信息
    /// </summary>
    /// <param name="fp"></param>
    /// <param name="isShow"></param>
    private void SetShowInfo_Once(Transform fp, bool isShow)
    {
        // Turns the face fields of one card on or off; skill icons and bg stay enabled. Hiding
        // also swaps bg to the z_rw_bh sprite, which SetUISpriteName_bg replaces on reveal.
        fp.FindChild("Name").GetComponent<UILabel>().enabled = isShow;
        fp.FindChild("role").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("namebg").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("bg_xing0").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("bg_xing1").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("bg_xing2").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("bg_xing3").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("bg_xing4").GetComponent<UISprite>().enabled = isShow;
        fp.FindChild("type").GetComponent<UISprite>().enabled = isShow;
        
        //如果关闭 置灰
        if (!isShow)
        {
            fp.FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_bh";
        }
    }

    /// <summary>
    /// 显示信息
    /// </summary>
    /// <param name="isShow"></param>
    private void SetShowInfo(bool isShow)
    {
        // Same effect as SetShowInfo_Once, applied to every card in both rows.
        Transform Card0 = CompleteRecuitment.transform.FindChild("Card0");
        int card0Len = Card0.childCount;

        Transform Card1 = CompleteRecuitment.transform.FindChild("Card1");
        int card1Len = Card0.childCount;
        for (int i = 0; i < card0Len; i++)
        {
            Card0.GetChild(i).FindChild("Name").GetComponent<UILabel>().enabled = isShow;
            Card0.GetChild(i).FindChild("role").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("namebg").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("bg_xing0").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("bg_xing1").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("bg_xing2").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("bg_xing3").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("bg_xing4").GetComponent<UISprite>().enabled = isShow;
            Card0.GetChild(i).FindChild("type").GetComponent<UISprite>().enabled = isShow;
            //如果关闭 置灰
            if (!isShow)
            {
                Card0.GetChild(i).FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_bh";
            }
        }

        for (int i = 0; i < card1Len; i++)
        {
            Card1.GetChild(i).FindChild("Name").GetComponent<UILabel>().enabled = isShow;
            Card1.GetChild(i).FindChild("role").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("namebg").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("bg_xing0").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("bg_xing1").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("bg_xing2").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("bg_xing3").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("bg_xing4").GetComponent<UISprite>().enabled = isShow;
            Card1.GetChild(i).FindChild("type").GetComponent<UISprite>().enabled = isShow;
            //如果关闭 置灰
            if (!isShow)
            {
                Card1.GetChild(i).FindChild("bg").GetComponent<UISprite>().spriteName = "z_rw_bh";
            }
        }

    }

    /// <summary>
    /// Hides the three skill icons on every card; OpenSetStaffSkill turns on only those a revealed
    /// card has.
    /// </summary>
    private void CloseShowSkillInfo()
    {
        Transform Card0 = CompleteRecuitment.transform.FindChild("Card0");
        int card0Len = Card0.childCount;

        Transform Card1 = CompleteRecuitment.transform.FindChild("Card1");
        int card1Len = Card0.childCount;
        for (int i = 0; i < card0Len; i++)
        {
            Card0.GetChild(i).FindChild("skill0").GetComponent<UISprite>().enabled = false;
            Card0.GetChild(i).FindChild("skill1").GetComponent<UISprite>().enabled = false;
            Card0.GetChild(i).FindChild("skill2").GetComponent<UISprite>().enabled = false;
        }

        for (int i = 0; i < card1Len; i++)
        {
            Card1.GetChild(i).FindChild("skill0").GetComponent<UISprite>().enabled = false;
            Card1.GetChild(i).FindChild("skill1").GetComponent<UISprite>().enabled = false;
            Card1.GetChild(i).FindChild("skill2").GetComponent<UISprite>().enabled = false;
        }
    }

    /// <summary>
    /// Skill i goes to child skill{i}, so up to three skills have a slot. An id missing from the
    /// skill table leaves that icon enabled with its previous sprite and logs an error.
    /// </summary>
    private void OpenSetStaffSkill(Transform t, List<int> skill)
    {
        for (int i = 0; i < skill.Count; i++)
        {
            UISprite curr = t.FindChild("skill" + i).GetComponent<UISprite>();
            curr.enabled = true;

            if (MainScripts.GetDataBase.skill.ContainsKey(skill[i]))
            {
                BaseSkillTemplate template = MainScripts.GetDataBase.skill[skill[i]];

                curr.spriteName = template.m_icon;
            }
            else
            {
                Debug.LogError("skill template id  no find");
            }
        }
    }

    /// <summary>
    /// Enables the background and sets the given sprite, replacing the grey back set while covered.
    /// </summary>
    private void SetUISpriteName_bg(Transform t, string name)
    {
        t.FindChild("bg").GetComponent<UISprite>().enabled = true;
        t.FindChild("bg").GetComponent<UISprite>().spriteName = name;

    }

    /// <summary>
    /// Wraps the name in an NGUI colour tag chosen by star count and sets a matching outline
    /// colour.
    /// </summary>
    private void SetUISpriteName_Name(Transform t, string name,int xing)
    {
        Debug.Log("name:"+name+"xing:"+xing);
        t.FindChild("Name").GetComponent<UILabel>().enabled = true;
              string bgType = "[ffffff]";
        Color color = new Color(0f, 0f, 0f);
        // For example, 4 stars gives [b878e3]Name[-] with outline (66, 9, 73, 255) / 255. Values
        // outside 1 to 5 keep the [ffffff] tag and a black outline.
        switch (xing)
        {
            case 1:
                bgType = "[ffffff]";
                color = new Color(16f, 73f, 137f,255f)/255f;
                break;
            case 2:
                bgType = "[3cdc46]";
                color = new Color(22f, 110f, 10f, 255f)/255f;
                break;
            case 3:
                bgType = "[00deff]";
                color = new Color(16f, 73f, 137f, 255f) / 255f;
                break;
            case 4:
                bgType = "[b878e3]";
                color = new Color(66f, 9f, 73f, 255f) / 255f;
                break;
            case 5:
                bgType = "[ff8213]";
                color = new Color(57f, 27f, 7f) / 255f;
                break;
        }
        t.FindChild("Name").GetComponent<UILabel>().text = bgType+name+"[-]";

        t.FindChild("Name").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline;

        t.FindChild("Name").GetComponent<UILabel>().effectColor = color;

    }
    private void SetUISpriteName_namebg(Transform t, string name)
    {
        t.FindChild("namebg").GetComponent<UISprite>().enabled = true;
    }

    private void SetUISpriteName_role(Transform t, string name)
    {
        t.FindChild("role").GetComponent<UISprite>().enabled = true;

        t.FindChild("role").GetComponent<UISprite>().spriteName = name;
    }

    private void SetUISpriteName_type(Transform t, string name)
    {
        t.FindChild("type").GetComponent<UISprite>().enabled = true;
        t.FindChild("type").GetComponent<UISprite>().spriteName = name;
    }

    /// <summary>
    /// Enables all five star slots: the first num get g_Stars1 and the rest g_Stars3. For example,
    /// num 3 fills slots 0 to 2 and leaves 3 and 4 as g_Stars3; num 5 or more fills all five.
    /// </summary>
    private void SetUISpriteName_bgxing(Transform t ,int num)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i < num)
            {
                t.FindChild("bg_xing"+i).GetComponent<UISprite>().enabled = true;

                t.FindChild("bg_xing"+i).GetComponent<UISprite>().spriteName = "g_Stars1";
            }
            else
            {
                t.FindChild("bg_xing" + i).GetComponent<UISprite>().enabled = true;

                t.FindChild("bg_xing" + i).GetComponent<UISprite>().spriteName = "g_Stars3";
            }
        }
    }

    /// <summary>
    /// Float division by ten thousand: 25000 becomes 2.5 and 10000 becomes 1.
    /// </summary>
    private float ConversionMillion(int pric)
    {
        return pric/10000f;
    }

    /// <summary>
    /// Downloads the effect bundle, instances it under the panel at the clicked card's world
    /// position with unit scale, and records it under the reveal order unless an entry is already
    /// stored there.
    /// </summary>
    private IEnumerator LoadEffect(int cur,string name,Vector3 pos)
    {
        yield return
            StartCoroutine(
                MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
                    .DownLoadBundle("Effect/Object/", name, Resource_Type.Resource_Effect));

        GameObject curr = MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>()
            .InstanceObject(name, CompleteRecuitment.transform, Resource_Type.Resource_Effect, true);
        curr.transform.position = pos;
        curr.transform.localScale = new Vector3(1f,1f,1f);
        if (!effect.ContainsKey(cur))
        {
            effect.Add(cur,curr);
        }
    }


    /// <summary>
    /// Paints a revealed card from the 1-based count, including the skill icons that the preview
    /// leaves out.
    /// </summary>
    private void SetOpenUISpriteName_Child(GameObject t, int count, List<cardType> type)
    {
        if (t != null)
        {
            SetUISpriteName_bg(t.transform, type[count - 1].quality_bg);
            SetUISpriteName_Name(t.transform, type[count - 1].CardName,type[count - 1].quality_xing);
            SetUISpriteName_namebg(t.transform, string.Empty);
            SetUISpriteName_role(t.transform, type[count - 1].roleName);
            SetUISpriteName_type(t.transform, type[count - 1].type);
            SetUISpriteName_bgxing(t.transform, type[count - 1].quality_xing);
            OpenSetStaffSkill(t.transform, type[count - 1].jineng);
        }
    }


    /// <summary>
    /// 设置纸牌类型
    /// </summary>
    /// <param name="num"></param>
    /// 
    private void SetCardInfo(eRecruitmentNum num)
    {
        // Rebuilds all three card lists. The first TypeData.len cards are the real hires from the
        // reply; the rest are local random fillers drawn by grade.
        cardInfo.Clear();
        serverCardInfo.Clear();
        int curr = 0;
        // Card count: one gives 1, five gives 5 and ten gives 10. The reply handler passes five
        // for a single hire and ten for a five-hire.
        switch (num)
        {
            case eRecruitmentNum.one:
                curr = 1;
                break;
            case eRecruitmentNum.five:
                curr = 5;
                break;
            case eRecruitmentNum.ten:
                curr = 10;
                break;
        }

        Debug.Log(num + "==" + curr);
        clientCardInfo.Clear();
        Dictionary<cardColor,List<BaseStaffTemplate>> chioceSuite=new Dictionary<cardColor, List<BaseStaffTemplate>>();

        List<BaseStaffTemplate> cardSuit_1 = new List<BaseStaffTemplate>();
        List<BaseStaffTemplate> cardSuit_2 = new List<BaseStaffTemplate>();
        List<BaseStaffTemplate> cardSuit_3 = new List<BaseStaffTemplate>();
        List<BaseStaffTemplate> cardSuit_4 = new List<BaseStaffTemplate>();
        List<BaseStaffTemplate> cardSuit_5 = new List<BaseStaffTemplate>();
        
        // Only templates with m_source 2 can become fillers. They are bucketed by grade 1 to 5
        // into the colour with the same value.
        foreach (BaseStaffTemplate temp in MainScripts.GetDataBase.staff.Values)
        {
            if (temp.m_source == 2)
            {
                switch (temp.m_grade)
                {
                    case 1:
                        cardSuit_1.Add(temp);
                        break;
                    case 2:
                        cardSuit_2.Add(temp);
                        break;
                    case 3:
                        cardSuit_3.Add(temp);
                        break;
                    case 4:
                        cardSuit_4.Add(temp);
                        break;
                    case 5:
                        cardSuit_5.Add(temp);
                        break;
                }
            }
        }
        
        chioceSuite.Add(cardColor.white,cardSuit_1);
        chioceSuite.Add(cardColor.green, cardSuit_2);
        chioceSuite.Add(cardColor.blue, cardSuit_3);
        chioceSuite.Add(cardColor.purple, cardSuit_4);
        chioceSuite.Add(cardColor.orange, cardSuit_5);

        for (int i = 0; i < curr; i++)
        {
            Debug.Log(i + "TypeData.staffid.Length" + TypeData.len);
            int card_id = 0;//人物id

            int cardRunningID = 0; 
            int randomType = 0;

            List<int> cardSkill = new List<int>();

            // Real hires keep their running id and the skill ids from the reply, and are marked
            // randomType 0.
            if (i<TypeData.len)
            {
                card_id = TypeData.staffrec[i].staffid;
                cardRunningID = TypeData.staffrec[i].Runningid;
                randomType = 0;
                for (int x = 0; x < TypeData.staffrec[i].len; x++)
                {
                    Debug.Log("i:" + i + "x:" + x);
                    cardSkill.Add(TypeData.staffrec[i].jinengID[x]);
                }
            }
            else
            {
                //是否3倍
                int is3Return = 100;
                int color1 = 0;
                int color2 = 0;
                int color3 = 0;
                int color4 = 0;
                int color5 = 0;
                // Randomtype is 0 to 99. EmployeeReferrals: white 0-79, green 80-94, blue 95-99.
                // JobFair: white 0-9, green 10-59, blue 60-94, purple 95-99. Headhunters: green
                // 0-9, blue 10-79, purple 80-94, orange 95-99. For example, a JobFair roll of 72
                // gives blue.
                int Randomtype = UnityEngine.Random.Range(0, 100);
                Debug.Log(Randomtype);
                cardColor currColor = cardColor.white;
                switch (type)
                {
                    case eRecruitmentType.EmployeeReferrals:
                        color2 = 80;
                        color3 = 15;
                        color4 = 5;
                        if (Randomtype >= 0 && Randomtype < 80)
                        {
                            currColor = cardColor.white;
                        }
                        else if (Randomtype >= 80 && Randomtype < 95)
                        {
                            currColor = cardColor.green;
                        }
                        else if (Randomtype >= 95)
                        {
                            currColor = cardColor.blue;
                        }
                        break;
                    case eRecruitmentType.JobFair:
                        color2 = 10;
                        color3 = 50;
                        color4 = 35;
                        color5 = 5;
                        color1 = 0;
                        if (Randomtype >= 0 && Randomtype < 10)
                        {
                            currColor = cardColor.white;
                        }
                        else if (Randomtype >= 10 && Randomtype < 60)
                        {
                            currColor = cardColor.green;
                        }
                        else if (Randomtype >= 60 && Randomtype < 95)
                        {
                            currColor = cardColor.blue;
                        }
                        else if (Randomtype >= 95)
                        {
                            currColor = cardColor.purple;
                        }
                        break;
                    case eRecruitmentType.Headhunters:

                        color2 = 0;
                        color3 = 10;
                        color4 = 70;
                        color5 = 15;
                        color1 = 5;
                        if (Randomtype >= 0 && Randomtype < 10)
                        {
                            currColor = cardColor.green;
                        }
                        else if (Randomtype >= 10 && Randomtype < 80)
                        {
                            currColor = cardColor.blue;
                        }
                        else if (Randomtype >= 80 && Randomtype < 95)
                        {
                            currColor = cardColor.purple;
                        }
                        else if (Randomtype >= 95)
                        {
                            currColor = cardColor.orange;
                        }
                        break;
                }
                
                // Picks a random template from the chosen colour's bucket.
                int suiji = UnityEngine.Random.Range(0, chioceSuite[currColor].Count);
                card_id = chioceSuite[currColor][suiji].m_Id;
                randomType = 1;
                // Filler skill count by colour: white 0, green 1, blue 1, purple 2, orange 3.
                int x = currColor==cardColor.white?0:currColor==cardColor.green?1:currColor==cardColor.blue?1:currColor==cardColor.purple?2:3;
                for (int y = 0; y < x; y++)
                {
                    // Range(1, Count) gives 1 to Count-1, so _skill[skill - 1] picks from indexes
                    // 0 to Count-2. Ids whose value divided by 100000 is 6 are dropped with no
                    // retry, so a filler can end up with fewer skills than its colour allows.
                    int skill = UnityEngine.Random.Range(1,MainScripts.GetDataBase.skill.Count);
                    if (MainScripts.GetDataBase._skill[skill - 1].m_Id / 100000 != 6)
                        cardSkill.Add(MainScripts.GetDataBase._skill[skill - 1].m_Id);
                }
            }

            // An id missing from the staff table ends the build at that point, leaving fewer cards
            // than requested.
            if (!MainScripts.GetDataBase.staff.ContainsKey(card_id))
            {
                Debug.Log("find id null:" + card_id);
                return; 
            }
            BaseStaffTemplate CurrTemplate = MainScripts.GetDataBase.staff[card_id];
            cardType card = new  cardType();
            card.runningId = cardRunningID;
            card.id = card_id;
            card.randomType = randomType;
            // Template fields become display data: m_type picks the type icon, m_grade the stars
            // and the background, and m_model the role sprite name.
            card.type = empType[CurrTemplate.m_type - 2];
            card.roleName = CurrTemplate.m_model.ToString(); ;
            card.grade = CurrTemplate.m_grade;
            card.quality_xing = gradeType_[CurrTemplate.m_grade - 1];
            card.quality_bg = gradeType[CurrTemplate.m_grade - 1];
            card.jineng = cardSkill;
            card.CardName = CurrTemplate.m_name;
            cardInfo.Add(card);


            // cardInfo keeps every card for the preview, while the two split lists drive the
            // ordered reveal: server cards for clicks and client cards for the automatic fill.
            if (card.randomType==0)
            {
                serverCardInfo.Add(card);
            }
            else
            {
                clientCardInfo.Add(card);
            }
        }


    }

    /// <summary>
    /// 显示完成预约的按钮——计数为零
    /// </summary>
    private void ShowCompleteRecuitmentButton(bool isShow)
    {
        // The repeat button appears only for rounds with more than one real hire. OK sits centred
        // at x 0 when it stands alone, or moves left to -150.91 beside the repeat button.
        GameObject t = CompleteRecuitment.transform.FindChild("agane").gameObject;
        if (isShow &&AllInfdex>1 )
        {
            t.SetActive(isShow);
        }
        else if (!isShow)
        {
            t.SetActive(isShow);
        }
        if (AllInfdex > 1)
        {
            CompleteRecuitment.transform.FindChild("OK").localPosition = new Vector3(-150.91f, -223.82f, 0f);
        }
        else
        {
            CompleteRecuitment.transform.FindChild("OK").localPosition = new Vector3(0f, -223.82f, 0f);
        }

        // The repeat button's icon, text and price follow the stored type and count, taken from
        // the current price data.
        if (isShow)
        {
            string icon = string.Empty;
            string NumStr = string.Empty; //次数
            int Num = 0;
            string bgSprite = "d_button1";
            string Str = string.Empty;
            for (int i = 0; i < data.price.Length; i++)
            {
                if (data.price[i].type == type)
                {
                    switch (type)
                    {
                        case eRecruitmentType.EmployeeReferrals:
                            if (num == eRecruitmentNum.one)
                            {
                                icon = "icon1129";
                                Num = data.price[i].onePrice;
                                bgSprite = "g_Button1";
                                Str = "[004374]招  聘[-]";
                            }
                            else
                            {
                                icon = "icon1129";
                                NumStr = "[00deff]5[-]";
                                Num = data.price[i].fivePrice;
                                bgSprite = "d_button1";
                                Str = "招聘   次";
                            }

                            break;
                        case eRecruitmentType.Headhunters:
                            if (num == eRecruitmentNum.one)
                            {
                                icon = "icon1131";
                                Num = data.price[i].onePrice;
                                bgSprite = "g_Button1";
                                Str = "[004374]招  聘[-]";
                            }
                            else
                            {
                                icon = "icon1131";
                                NumStr = "[00deff]5[-]";
                                Num = data.price[i].fivePrice;
                                bgSprite = "d_button1";
                                Str = "招聘   次";
                            }
                            break;
                        case eRecruitmentType.JobFair:
                            if (num == eRecruitmentNum.one)
                            {
                                icon = "icon1129";
                                Num = data.price[i].onePrice;
                                bgSprite = "g_Button1";
                                Str = "[004374]招  聘[-]";
                            }
                            else
                            {
                                icon = "icon1129";
                                NumStr = "[00deff]5[-]";
                                Num = data.price[i].fivePrice;
                                bgSprite = "d_button1";
                                Str = "招聘   次";
                            }
                            break;
                    }
                }
            }


            t.transform.FindChild("bg").GetComponent<UISprite>().spriteName = bgSprite;

            t.transform.FindChild("Recruitment").GetComponent<UILabel>().text = Str;

            t.transform.FindChild("coin").GetComponent<UISprite>().spriteName = icon;

            t.transform.FindChild("RecruitmentNum").GetComponent<UILabel>().text = NumStr;

            // Only amounts above 10000 are converted: 250000 reads 25万, while 8000 stays 8000.
            t.transform.FindChild("RecruitmentNMonery").GetComponent<UILabel>().text = Num > 10000 ? ConversionMillion(Num) + "万" : Num.ToString(); ;

            // At VIP level 2 or above, the normal labels give way to the vip node, which carries
            // the same icon and price.
            if (MainScripts.GetAnchor.GetComponent<VipHandle>().VipLevle() >= 2)
            {
                t.transform.FindChild("Recruitment").gameObject.SetActive(false);
                t.transform.FindChild("coin").gameObject.SetActive(false);
                t.transform.FindChild("RecruitmentNum").gameObject.SetActive(false);
                t.transform.FindChild("RecruitmentNMonery").gameObject.SetActive(false);
                t.transform.FindChild("vip").gameObject.SetActive(true);

                t.transform.FindChild("vip/coin").GetComponent<UISprite>().spriteName = icon;

                t.transform.FindChild("vip/RecruitmentNMonery").GetComponent<UILabel>().text = Num > 10000 ? ConversionMillion(Num) + "万" : Num.ToString(); ;
            }
            else
            {
                t.transform.FindChild("Recruitment").gameObject.SetActive(true);
                t.transform.FindChild("coin").gameObject.SetActive(true);
                t.transform.FindChild("RecruitmentNum").gameObject.SetActive(true);
                t.transform.FindChild("RecruitmentNMonery").gameObject.SetActive(true);
                t.transform.FindChild("vip").gameObject.SetActive(false);
            }
        }

        // OK appears with the end controls, while the counter and the Click and Sprite nodes show
        // only during the reveal.
        CompleteRecuitment.transform.FindChild("OK").gameObject.SetActive(isShow);

        CompleteRecuitment.transform.FindChild("Num").gameObject.SetActive(!isShow);

        CompleteRecuitment.transform.FindChild("Click").gameObject.SetActive(!isShow);

        CompleteRecuitment.transform.FindChild("Sprite").gameObject.SetActive(!isShow);
        if (isShow)
        {
            ShowSharePanel();
        }

    }

    private void ShowSharePanel()
    {
    }

    /// <summary>
    /// Paints any card transform from a staff template id, without skills. The id must be in the
    /// staff table, because the dictionary indexer throws on a missing key.
    /// </summary>
    public void UpdateStaffCard(int staffid, Transform staffTran)
    {
        BaseStaffTemplate template = MainScripts.GetDataBase.staff[staffid];
        SetUISpriteName_bg(staffTran, gradeType[template.m_grade - 1]);
        SetUISpriteName_Name(staffTran, template.m_name, gradeType_[template.m_grade - 1]);
        SetUISpriteName_namebg(staffTran, string.Empty);
        SetUISpriteName_role(staffTran, template.m_model.ToString());
        SetUISpriteName_type(staffTran, empType[template.m_type - 2]);
        SetUISpriteName_bgxing(staffTran, gradeType_[template.m_grade - 1]);
    }

    private void CloseSharePanel()
    {
        RecruitmentObject.transform.FindChild("StaffRecruitment/sharePanel").gameObject.SetActive(false);
    }
    /// <summary>
    /// Both share actions use the share template stored under key 15.
    /// </summary>
    private void ShareWeiBoStaff()
    {
        BaseShareTemplate template = MainScripts.GetDataBase.share[15];
        MainScripts.GetAnchor.GetComponent<Share>().SinaShareById(template.m_id);
    }

    private void ShareWeiXinStaff()
    {
        BaseShareTemplate template = MainScripts.GetDataBase.share[15];
        MainScripts.GetAnchor.GetComponent<Share>().WeChateShareById(template.m_id);
    }

    /// <summary>
    /// 点击ok按钮
    /// </summary>
    private void ClickOKButton()
    {
        ClickCloseCompleteRecuitment();
    }

    /// <summary>
    /// 查看员工信息
    /// </summary>
    /// <param name="num"></param>
    private void ClickOpenTipInfo(int num)
    {
        // Maps the clicked slot to its reveal order, which indexes serverCardInfo to find the
        // hired staff's running id. It then opens that staff's file and releases the card's reveal
        // effect.
        int curr = chooseCardList[num];

        Debug.Log(num + "curindex:" + curr);
        int runid = serverCardInfo[curr].runningId;//以翻过的紙牌
        MainScripts.GetAnchor.GetComponent<UIStaffFile>().OpenStaffFile(runid, false);
        MainScripts.GetAnchor.GetComponent<LoadingAssetBundle>().DestroyResource(effect[curr], Resource_Type.Resource_Effect);       
    }

    /// <summary>
    /// The title sprite name is the enum member's name; for example, s_Text_zp shows sprite
    /// s_Text_zp. Nothing happens before the window is loaded.
    /// </summary>
    private void SetTitle(StaffrectTitleType type)
    {
        if (RecruitmentObject == null)
        {
            return;
        }
        RecruitmentObject.transform.FindChild("StaffRecruitment/Title").GetComponent<UISprite>().spriteName = type.ToString();

    }

    /// <summary>
    /// After a 0.5 second pause, reveals filler cards in every slot the player did not click.
    /// </summary>
    IEnumerator OpenToClientCardInfo()
    {
        yield return new WaitForSeconds(0.5f);
	
        Transform Card0 = CompleteRecuitment.transform.FindChild("Card0");
        Transform Card1 = CompleteRecuitment.transform.FindChild("Card1");
        // Slots 0 to 4 are Card0 children named 0 to 4; slots 5 to 9 are Card1 children named 0 to
        // 4.
        int[] num = new[] {0, 1, 2,3,4,5,6,7,8,9};
        int clientInfex = 0;
        for (int i = 0; i < num.Length; i++)
        {
            if (chooseCardList.ContainsKey(num[i]))
            {
                continue;
            }
            // Once the fillers run out, the remaining slots are skipped. For example, if the
            // player clicked slot 2 in a single hire, fillers 1 to 4 go to slots 0, 1, 3 and 4,
            // and slots 5 to 9 are skipped.
            if (clientInfex >= clientCardInfo.Count)
            {
                continue;
            }
            // Each filler gets a Staff built from its template id and up to three skill ids, kept
            // in remainingCardList so ClickChooseCard can open its file.
            Staff staff=new Staff();
            int[] _skill=new int[3];
            Debug.Log("clientInfex:"+clientInfex+"clientCardInfo:"+clientCardInfo.Count);
            for (int j = 0; j < clientCardInfo[clientInfex].jineng.Count; j++)
            {
                _skill[j] = clientCardInfo[clientInfex].jineng[j];
            }
            Debug.Log("num[i]:" + i + "num[i]:" + num[i]);
            Debug.Log(clientCardInfo[clientInfex].id);
            staff.SetStaffData(0,clientCardInfo[clientInfex].id,0,0,0,0,0,0,0,0,_skill,0,1800,null);
            if (!remainingCardList.ContainsKey(num[i]))
            {
                remainingCardList.Add(num[i],staff);
            }
            Transform curr = Card0;
            clientInfex ++;
            if (num[i] <= 4)
            {
                Debug.Log(num[i]);
                curr = curr.FindChild(num[i].ToString());
            }
            else
            {
                // With fewer than five chosen slots, which is the single-hire case, the loop stops
                // before the hidden Card1 row.
                if (chooseCardList.Count < 5)
                {
                    break;//华丽的跳出这次循环
                }
                curr = Card1;
                Debug.Log(num[i]-5);
                curr = curr.FindChild((num[i] - 5).ToString());
            }
            // clientInfex was already incremented, which gives torOpen the 1-based count it
            // expects.
            StartCoroutine(torOpen(curr.gameObject, 0.8f, clientInfex, clientCardInfo));

        }
    }
    /// <summary>
    /// 翻卡背面置空
    /// </summary>
    private void SetAllChoosebgShow()
    {
        Transform Card0 = CompleteRecuitment.transform.FindChild("Card0");

        Transform Card1 = CompleteRecuitment.transform.FindChild("Card1");

        // Expects each row to have children named 0 to 4.
        for (int i = 0; i < 5; i++)
        {
            Card0.FindChild(i.ToString()).FindChild("choosebg").GetComponent<UISprite>().enabled=false;
            Card1.FindChild(i.ToString()).FindChild("choosebg").GetComponent<UISprite>().enabled=false;
        }
    }
    /// <summary>
    /// 翻卡正面
    /// </summary>
    /// <param name="t"></param>
    /// <param name="isShow"></param>
    private void SetOneChoosebgShow(Transform t, bool isShow)
    {
        t.GetComponent<UISprite>().enabled = isShow;
    }

    //设置活动间隔时间内的免费ui
    private void SetFree(UILabel u)
    {
        // AssignmentClickOpenCompleteRecruitment compares against this exact text to skip spend
        // analytics for a free hire.
        u.text = "免 费";
    }


    private string GetTimeText(int time)
    {
        // Splits seconds into hours, minutes and seconds with no zero padding: 3725 gives 1:2:5.
        int hou = time / 3600;
        int min = time % 3600 / 60;
        int sec = time % 3600 % 60;
        return hou.ToString() + ":" + min.ToString() + ":" + sec.ToString();
    }

    /// <summary>
    /// Copies the local countdowns back into the shared price data by type, using the same 0, 1, 2
    /// slot order as SetStaffRecruitmentData.
    /// </summary>
    private void CloseUISetFreeTime()
    {
        for (int i = 0; i < ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price.Length; i++)
        {
            switch (ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price[i].type)
            {
                case eRecruitmentType.EmployeeReferrals:
                    ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price[i].FreeTime = freeTime[0];
                    break;
                case eRecruitmentType.JobFair:
                    ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price[i].FreeTime = freeTime[1];
                    break;
                case eRecruitmentType.Headhunters:
                    ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price[i].FreeTime = freeTime[2];
                    break;
            }
        }
    }

    IEnumerator CloseUIFreeTime()
    {
        // After a one-second wait, takes one second off every positive free time in the shared
        // data. It runs once and does not loop.
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price.Length; i++)
        {
            if (ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price[i].FreeTime > 0)
            {
                ClientSocketData.recruitmentData.readStaffRecruitmentDataInterface.price[i].FreeTime--;
            }
        }
    }
    IEnumerator SetFreeTime()
    {
        // Until the price data and all three countdown labels are ready, waits one frame and
        // starts itself again.
        if (data.price.Length < 2||EmployeeReferralsFreeTime == null || JobFairFreeTime == null || HeadhuntersFreeTime == null)
        {
            yield return new WaitForEndOfFrame();

            StartCoroutine("SetFreeTime");
            yield break;
        }
        

        // When any free time has run out, fresh price data is requested once. isSendFreeTime
        // blocks further requests until a single-hire click clears it. The countdown stops after
        // sending and starts again on the next call to SetStaffRecruitmentData.
        if (freeTime[0] <= 0 || freeTime[1] <= 0 || freeTime[2] <= 0)
        {
            if (!isSendFreeTime)
            {
                isSendFreeTime = true;
                StaffRecruitment_Data.Write_StaffRecruitment_Data_Interface interfac = new StaffRecruitment_Data.Write_StaffRecruitment_Data_Interface();
                ClientSocketData.recruitmentData.SendStaffRecruitment_Date_Interface(18, 0, interfac, ClientSocketData.clientTcp.clientTcp.writeCache);
                yield break;
            }
        }


        // For each type, either one second is taken off and the time left is shown with the button
        // pulse off, or 00:00:00 is shown, the single hire is labelled free and the pulse starts.
        // For example, freeTime[0] of 61 becomes 60 and shows 0:1:0.
        if (freeTime[0] > 0)
        {
            freeTime[0]--;

            EmployeeReferralsFreeTime.text = GetTimeText(freeTime[0]);

            SetButtonFreeEffectType_Scale(FirstUI.transform.FindChild("EmployeeReferrals/HiringOne").GetComponent<TweenScale>(),false);
        }
        else
        {
            EmployeeReferralsFreeTime.text = "00:00:00";
            SetFree(FirstUI.transform.FindChild("EmployeeReferrals/HiringOne/RecruitmentMonery").GetComponent<UILabel>());

            SetButtonFreeEffectType_Scale(FirstUI.transform.FindChild("EmployeeReferrals/HiringOne").GetComponent<TweenScale>(), true);
        }

        if (freeTime[1] > 0)
        {
            freeTime[1]--;

            JobFairFreeTime.text = GetTimeText(freeTime[1]);

            SetButtonFreeEffectType_Scale(FirstUI.transform.FindChild("JobFair/HiringOne").GetComponent<TweenScale>(), false);
        }
        else
        {
            JobFairFreeTime.text = "00:00:00";
            SetFree(FirstUI.transform.FindChild("JobFair/HiringOne/RecruitmentMonery").GetComponent<UILabel>());
            SetButtonFreeEffectType_Scale(FirstUI.transform.FindChild("JobFair/HiringOne").GetComponent<TweenScale>(), true);
        }

        if (freeTime[2] > 0)
        {
            freeTime[2]--;

            HeadhuntersFreeTime.text = GetTimeText(freeTime[2]);

            SetButtonFreeEffectType_Scale(FirstUI.transform.FindChild("Headhunters/HiringOne").GetComponent<TweenScale>(), false);
        }
        else
        {
            HeadhuntersFreeTime.text = "00:00:00";
            SetFree(FirstUI.transform.FindChild("Headhunters/HiringOne/RecruitmentMonery").GetComponent<UILabel>());
            SetButtonFreeEffectType_Scale(FirstUI.transform.FindChild("Headhunters/HiringOne").GetComponent<TweenScale>(), true);
        }

        // Starts itself again by name each second, so StopCoroutine("SetFreeTime") can end the
        // loop.
        yield return new WaitForSeconds(1f);

        StartCoroutine("SetFreeTime");
    }
    /// <summary>
    /// Countdown labels captured by the three Set price methods; SetFreeTime waits until all three
    /// are set.
    /// </summary>
    UILabel EmployeeReferralsFreeTime;
    UILabel HeadhuntersFreeTime;
    UILabel JobFairFreeTime;

    /// <summary>
    /// True once a refresh has been requested for an expired free time; cleared by a single-hire
    /// click.
    /// </summary>
    private bool isSendFreeTime = false;

    /// <summary>
    /// 招聘没钱提示
    /// </summary>
    private void OpenStaffRecTip()
    {
        // Shows the shortage dialog with the text stored under cue 10070.
        tip.SetActive(true);
        tip.transform.FindChild("ChooseTipPanel_Label").GetComponent<UILabel>().text =
            MainScripts.GetDataBase.cues[10070].m_text;
    }

    private void ChooseStaffRecTipWindow_No()
    {
        tip.SetActive(false);
    }


    /// <summary>
    /// Closes the dialog, opens the jewel purchase window and sets that window's panel depth to 13.
    /// </summary>
    private void ChooseStaffRecTipWindow_Yes()
    {
        tip.SetActive(false);
        MainScripts.GetAnchor.GetComponent<PurchaseJewelHandle>().OpenPurchaseJewelHandle();
        MainScripts.GetAnchor.transform.FindChild("PurchaseJewelPanel").GetComponent<UIPanel>().depth = 13;
    }

    /// <summary>
    ///  设置按钮中免费特效
    /// </summary>
    /// <param name="sc"></param>
    /// <param name="isOpen"></param>
    private void SetButtonFreeEffectType_Scale(TweenScale sc,bool isOpen)
    {
        // A missing TweenScale is ignored. Opening runs the scale tween in ping-pong; closing
        // switches it to play once and disables it, so it stops where it is.
        if (sc == null)
        {
            return;
        }

        if (isOpen)
        {
            sc.enabled = true;
            sc.style = UITweener.Style.PingPong;
        }
        else
        {
            sc.style = UITweener.Style.Once;
            sc.enabled = false;
        }

    }
}
