/*
 * Holds one staff member's game data and derives its ability scores from a shared template table.
 * A SetStaffData overload must run first: it looks up the base template by m_BaseId, then
 * LoadAbilt fills the three ability slots that belong to the staff type among fifteen pre-created
 * StaffAttribute entries. The getters combine a triangular level curve from LvToVaule with the
 * template's base value for each ability. The equipment and suit helpers read equipped item data
 * from the client equipment cache. StaffAttribute stores the per-ability level, experience and
 * display order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/*Class for Staff data*/
public class Staff
{
    /// <summary>
    /// Identifies this staff member; StaffActionEvent compares it with the ids used as keys of the
    /// company's scene role list.
    /// </summary>
    public int m_SerialId;
    /// <summary>
    /// Key into the database staff table; both SetStaffData overloads and SetBaseId resolve
    /// staffTemplate from it.
    /// </summary>
    public int m_BaseId;
    public string m_Name;
    /// <summary>
    /// Read from the template. Its numeric value minus one, times three, gives the first of this
    /// staff's three ability slots, and Boss switches LvToVaule to the curve without grade.
    /// </summary>
    public StaffType staffType;
    /// <summary>
    /// Holds all fifteen abilities created in the constructor, but only the three matching
    /// staffType receive level, experience and base values from LoadAbilt.
    /// </summary>
    public Dictionary<StaffAbility, StaffAttribute> attributeList;
    public byte state = 0;//0 is in scene ,1 is out of scene, 
    public int workState = 0;//0 is normal state ,1 is downTurn ,2 is good 
    public byte enterPos;
    public int[] skillList; //员工的技能列表 从新手顺序排列
    /// <summary>
    /// Index into the array parsed from the template's m_model in UpStartExp, and the 0 to 5 tier
    /// read by startAddVaule; set through SetStartAndExp.
    /// </summary>
    public int startNum;
    public int startExp;
    /// <summary>
    /// Copied from the template; multiplies the level curve in LvToVaule for non-Boss staff.
    /// </summary>
    public int grade;//品质
    int angelSurTime;  //员工剩余恢复时间
    byte specilaType = 0;
    /// <summary>
    /// Item ids keyed into the client equipment cache; SetStaffData always builds a fresh list, so
    /// later changes to the source list do not reach it.
    /// </summary>
    public List<int> equipList;

    /// <summary>
    /// Three entries filled by the record overload of SetStaffData; the other overload leaves it
    /// unchanged.
    /// </summary>
    public byte[]  stadyList;
    public byte[] examStateList;//员工的考核状态列表

    public BaseStaffTemplate staffTemplate; //员工的基础模板

    /// <summary>
    /// Pre-creates an attribute for every ability value 0 to 14 so that LoadAbilt and the getters
    /// can index attributeList without a missing key; the 15 has to stay in step with the
    /// StaffAbility values.
    /// </summary>
    public Staff() {
        m_Name = "";
        attributeList = new Dictionary<StaffAbility, StaffAttribute>();
        for (byte i = 0; i < 15; i++) {
            StaffAttribute attribte = new StaffAttribute();
            attributeList.Add((StaffAbility)i, attribte);
        }
    }


    /// <summary>
    /// Loads from a StaffTemplate record. The base template is resolved first because name, type,
    /// grade and the ability base values all come from it; the three levels and experiences map to
    /// display slots 1, 2 and 3 in order. skillList keeps the record's array reference, while
    /// equipList, stadyList and examStateList are copied.
    /// </summary>
    public void SetStaffData(StaffTemplate staffTemplateDate)
    {
        m_SerialId = staffTemplateDate.m_serialId;
        m_BaseId = staffTemplateDate.m_baseid;
        // A missing base id only logs; the lookup below still runs.
        if (!MainScripts.GetDataBase.staff.ContainsKey(m_BaseId))
        {
            Debug.LogError("MainScripts.GetDataBase.staff.ContainsKey(m_BaseId)" + m_BaseId);
        }
        staffTemplate = MainScripts.GetDataBase.staff[m_BaseId];
        m_Name = staffTemplate.m_name;
        staffType = (StaffType)staffTemplate.m_type;

        // Each staff type owns three consecutive abilities: with a type value of 2 the slots are
        // (2-1)*3 = 3, 4 and 5.
        StaffAbility a1 = ((StaffAbility)  ((((int)staffType - 1)*3)));
        StaffAbility a2 = ((StaffAbility)(((((int)staffType - 1) * 3) + 1)));
        StaffAbility a3 = ((StaffAbility)((((int)staffType - 1) * 3) + 2));
        LoadAbilt(a1, staffTemplateDate.m_lvOne, staffTemplateDate.m_exp1, staffTemplate,1);
        LoadAbilt(a2, staffTemplateDate.m_lvTwo, staffTemplateDate.m_exp2, staffTemplate,2);
        LoadAbilt(a3, staffTemplateDate.m_lvThree, staffTemplateDate.m_exp3, staffTemplate,3);

        state = staffTemplateDate.m_state;
        enterPos = staffTemplateDate.m_enterPos;
        skillList = staffTemplateDate.skillList;
        grade = staffTemplate.m_grade;
        AngelSurTime = staffTemplateDate.recoverTime;
        SpecilaType = staffTemplateDate.specialtype;
        equipList = new List<int>();
        if (equipList != null) {
            for (int i = 0; i < staffTemplateDate.equipList.Count; i++) {
                equipList.Add(staffTemplateDate.equipList[i]);
            }
        }

        // Fixed length of three; the record's arrays are copied element by element into these
        // buffers.
        stadyList = new byte[3];
        for (int i = 0; i < staffTemplateDate.stadyLevelList.Length;i++ )
        {
            stadyList[i] = staffTemplateDate.stadyLevelList[i];
        }
        examStateList = new byte[3];
        for (int i = 0; i < staffTemplateDate.examStateList.Length; i++)
        {
            examStateList[i] = staffTemplateDate.examStateList[i];
        }
    }
    /// <summary>
    /// Same loading path from loose values; omitted arguments give a recovery time of 1800, special
    /// type 0 and an empty equipment list. Unlike the record overload it does not touch stadyList
    /// or examStateList, and skillList keeps the caller's array.
    /// </summary>
    public void SetStaffData(int m_SerialId, int m_BaseId,int level1,int exp1,int level2,int exp2,int level3,int exp3,  byte state, byte enterPos, int[] skillList, byte specialType = 0, int angelSurTime = 1800, List<int> equipList = null)
    {
        this.m_SerialId = m_SerialId;
        this.m_BaseId = m_BaseId;

        if (!MainScripts.GetDataBase.staff.ContainsKey(m_BaseId))
        {
            Debug.LogError("MainScripts.GetDataBase.staff.ContainsKey(m_BaseId)" + m_BaseId);
        }
        staffTemplate = MainScripts.GetDataBase.staff[m_BaseId];
        m_Name = staffTemplate.m_name;
        staffType = (StaffType)staffTemplate.m_type;
        StaffAbility a1 = ((StaffAbility)((((int)staffType - 1) * 3)));
        StaffAbility a2 = ((StaffAbility)(((((int)staffType - 1) * 3) + 1)));
        StaffAbility a3 = ((StaffAbility)((((int)staffType - 1) * 3) + 2));
        LoadAbilt(a1, level1, exp1, staffTemplate,1);
        LoadAbilt(a2, level2, exp2, staffTemplate,2);
        LoadAbilt(a3, level3, exp3, staffTemplate,3);


        this.state = state;
        this.enterPos = enterPos;
        this.skillList = skillList;
        grade = staffTemplate.m_grade;
        AngelSurTime = angelSurTime;
        SpecilaType = specialType;
        // Always a new list, so a null argument yields an empty list and the caller's list is not
        // shared.
        this.equipList = new List<int>();
        if (equipList != null)
        {
            for (int i = 0; i < equipList.Count; i++)
            {
                this.equipList.Add(equipList[i]);
            }
        }
    }

    /// <summary>
    /// Fills one ability slot: level and experience, its display position orderIndex (1 to 3 from
    /// the callers) and the base value from the matching template field. attribute and
    /// attributeList[staffAbility] are the same StaffAttribute object, so the SetData call and the
    /// field writes update one entry.
    /// </summary>
    private void LoadAbilt(StaffAbility staffAbility, int level , int exp,BaseStaffTemplate staffTemplate,short orderIndex =0)
    {
        StaffAttribute attribute = attributeList[staffAbility];
        attributeList[staffAbility].SetData(level,exp); 
        attribute.orderIndex = orderIndex;
        switch (staffAbility)
        {
            case StaffAbility.Charm:
                attribute.ability = StaffAbility.Charm;
                attribute.baseVaule = staffTemplate.m_charm;
                break;
            case StaffAbility.Temp:
                attribute.ability = StaffAbility.Temp;
                attribute.baseVaule = staffTemplate.m_temp;
                break;
            case StaffAbility.Wisdom:
                attribute.ability = StaffAbility.Wisdom;
                attribute.baseVaule = staffTemplate.m_wisdom;
                break;
            case StaffAbility.Story:
                attribute.ability = StaffAbility.Story;
                attribute.baseVaule = staffTemplate.m_story;
                break;
            case StaffAbility.Math:
                attribute.ability = StaffAbility.Math;
                attribute.baseVaule = staffTemplate.m_math;
                break;
            case StaffAbility.System:
                attribute.ability = StaffAbility.System;
                attribute.baseVaule = staffTemplate.m_system;
                break;
            case StaffAbility.Role:
                attribute.ability = StaffAbility.Role;
                attribute.baseVaule = staffTemplate.m_role;
                break;
            case StaffAbility.Action:
                attribute.ability = StaffAbility.Action;
                attribute.baseVaule = staffTemplate.m_action;
                break;
            case StaffAbility.Effect:
                attribute.ability = StaffAbility.Effect;
                attribute.baseVaule = staffTemplate.m_effect;
                break;
            case StaffAbility.Stabi:
                attribute.ability = StaffAbility.Stabi;
                attribute.baseVaule = staffTemplate.m_stabi;
                break;
            case StaffAbility.Effic:
                attribute.ability = StaffAbility.Effic;
                attribute.baseVaule = staffTemplate.m_effic;
                break;
            case StaffAbility.Engine:
                attribute.ability = StaffAbility.Engine;
                attribute.baseVaule = staffTemplate.m_engine;
                break;
            case StaffAbility.Media:
                attribute.ability = StaffAbility.Media;
                attribute.baseVaule = staffTemplate.m_media;
                break;
            case StaffAbility.Activity:
                attribute.ability = StaffAbility.Activity;
                attribute.baseVaule = staffTemplate.m_activity;
                break;
            case StaffAbility.Represent:
                attribute.ability = StaffAbility.Represent;
                attribute.baseVaule = staffTemplate.m_represent;
                break;


        }
    }


       //将等级转换为属性值

    private float LvToVaule(int lv)
   {
       // Triangular curve: level lv contributes 1+2+...+lv = lv*(lv+1)/2. Boss staff get it
       // directly (lv 3 gives 6), others multiply it by grade (grade 2, lv 3 gives 12). lv*(lv+1)
       // is always even, so the integer division loses nothing.
       float vaule = 0;
       if (staffType == StaffType.Boss)
       {
           vaule = (lv * (1 + lv)) / 2; 
       }
       else
       { 
       vaule = (grade * (lv * (1 + lv) / 2));
       }
       return vaule;
   }

    /// <summary>
    /// Copies the array, so later edits to skillArray do not reach skillList.
    /// </summary>
    public void SetSkill(int[] skillArray)
    {
        skillList = new int[skillArray.Length];
        for (int i = 0; i < skillArray.Length; i++)
        {
            skillList[i] = skillArray[i];
        }
      
    }
    /// <summary>
    /// Switches the template and refreshes grade and name only; staffType and the ability slots
    /// keep their earlier values until SetStaffData runs again.
    /// </summary>
    public void SetBaseId(int m_BaseId)
    {
        this.m_BaseId = m_BaseId;
        staffTemplate = MainScripts.GetDataBase.staff[m_BaseId];
        grade = staffTemplate.m_grade;
        m_Name = staffTemplate.m_name;
    }
    /// <summary>
    /// Bonus for the current startNum tier: each case multiplies its constant by startNum again, so
    /// tier 3 gives 84*3 = 252; tier 0 and values outside 0 to 5 give 0.
    /// </summary>
    int startAddVaule()
    {
        int staffStart = 0;
        switch (startNum)
        {
            case 0:
                break;
            case 1:
                staffStart = 12 * startNum;
                break;
            case 2:
                staffStart = 36 * startNum;
                break;
            case 3:
                staffStart = 84 * startNum;
                break;
            case 4:
                staffStart = 180 * startNum;
                break;
            case 5:
                staffStart = 372 * startNum;
                break;
        }
        return staffStart;
    }

    /// <summary>
    /// Score of one ability at its stored level: the level curve plus the template's base field for
    /// that ability, truncated to int. For example lv 3, grade 2 and a template base of 10 give 12
    /// + 10 = 22. The base is read from the template directly, not from StaffAttribute.baseVaule.
    /// </summary>
    public int GetAttributeVaule(StaffAbility staffAbility)
    {
        float totalVaule = 0;
        StaffAttribute attribute = attributeList[staffAbility];
        totalVaule = LvToVaule(attribute.lv) ;
        switch (staffAbility)
        {
            case StaffAbility.Charm:
                totalVaule += staffTemplate.m_charm;;
                break;
            case StaffAbility.Temp:
                totalVaule += staffTemplate.m_temp;
                break;
            case StaffAbility.Wisdom:
                totalVaule += staffTemplate.m_wisdom;
                break;
            case StaffAbility.Action:
                totalVaule += staffTemplate.m_action;
                break;
            case StaffAbility.Effect:
                totalVaule += staffTemplate.m_effect;
                break;
            case StaffAbility.Effic:
                totalVaule += staffTemplate.m_effic;
                break;
            case StaffAbility.Engine:
                totalVaule += staffTemplate.m_engine;
                break;
            case StaffAbility.Math:
                totalVaule += staffTemplate.m_math;
                break;
            case StaffAbility.Media:
                totalVaule += staffTemplate.m_media;
                break;
            case StaffAbility.Represent:
                totalVaule += staffTemplate.m_represent;
                break;
            case StaffAbility.Role:
                totalVaule += staffTemplate.m_role;
                break;
            case StaffAbility.Stabi:
                totalVaule += staffTemplate.m_stabi;
                break;
            case StaffAbility.Story:
                totalVaule += staffTemplate.m_story;
                break;
            case StaffAbility.System:
                totalVaule += staffTemplate.m_system;
                break;
            case StaffAbility.Activity:
                totalVaule += staffTemplate.m_activity;
                break;
        }
        return (int)totalVaule;
    }


    /// <summary>
    /// Sums the three abilities of the staff's own type; a type outside the four cases, such as
    /// Boss, yields 0.
    /// </summary>
    public int GetAttributeTotalVaule()
    {
        float totalVaule = 0;
        switch (staffType)
        {
            case StaffType.Designer:
                  totalVaule = GetAttributeVaule(StaffAbility.Story)+ GetAttributeVaule(StaffAbility.Math)+ GetAttributeVaule(StaffAbility.System);
                break;
            case StaffType.Artist:
                totalVaule = GetAttributeVaule(StaffAbility.Role) + GetAttributeVaule(StaffAbility.Action) + GetAttributeVaule(StaffAbility.Effect);
                break;
            case StaffType.Programmer:
                totalVaule = GetAttributeVaule(StaffAbility.Stabi) + GetAttributeVaule(StaffAbility.Effic) + GetAttributeVaule(StaffAbility.Engine);
                break;
            case StaffType.Market:
                totalVaule = GetAttributeVaule(StaffAbility.Media) + GetAttributeVaule(StaffAbility.Activity) + GetAttributeVaule(StaffAbility.Represent);
                break;
        }
        return (int)totalVaule;
    }




    /// <summary>
    /// Same as the one-argument overload but evaluates the curve at the supplied lv, ignoring the
    /// stored level.
    /// </summary>
    public int GetAttributeVaule(StaffAbility staffAbility,int lv)
    {
        float totalVaule = 0;
        StaffAttribute attribute = attributeList[staffAbility];
        totalVaule = LvToVaule(lv);
        switch (staffAbility)
        {
            case StaffAbility.Charm:
                totalVaule += staffTemplate.m_charm;
                break;
            case StaffAbility.Temp:
                totalVaule += staffTemplate.m_temp;
                break;
            case StaffAbility.Wisdom:
                totalVaule += staffTemplate.m_wisdom;
                break;
            case StaffAbility.Action:
                totalVaule += staffTemplate.m_action;
                break;
            case StaffAbility.Effect:
                totalVaule += staffTemplate.m_effect;
                break;
            case StaffAbility.Effic:
                totalVaule += staffTemplate.m_effic;
                break;
            case StaffAbility.Engine:
                totalVaule += staffTemplate.m_engine;
                break;
            case StaffAbility.Math:
                totalVaule += staffTemplate.m_math;
                break;
            case StaffAbility.Media:
                totalVaule += staffTemplate.m_media;
                break;
            case StaffAbility.Represent:
                totalVaule += staffTemplate.m_represent;
                break;
            case StaffAbility.Role:
                totalVaule += staffTemplate.m_role;
                break;
            case StaffAbility.Stabi:
                totalVaule += staffTemplate.m_stabi;
                break;
            case StaffAbility.Story:
                totalVaule += staffTemplate.m_story;
                break;
            case StaffAbility.System:
                totalVaule += staffTemplate.m_system;
                break;
            case StaffAbility.Activity:
                totalVaule += staffTemplate.m_activity;
                break;
        }
        return (int)totalVaule;
    }


    /// <summary>
    /// Returns only the level curve for lv, without the template base value and without truncation.
    /// </summary>
    public float GetAttributeVauleFloat(StaffAbility staffAbility, int lv)
    {
        float totalVaule = 0;
        StaffAttribute attribute = attributeList[staffAbility];
        totalVaule = LvToVaule(lv);
        return totalVaule;
    }

    /// <summary>
    /// Zero-based: 0, 1 and 2 select the three abilities of this staff type.
    /// </summary>
    public StaffAbility GetStaffAbilityOfNum(int ablityNum)
    {
       int abliyNum = (int)(staffType - 1) * 3 + ablityNum;
        return (StaffAbility)abliyNum;
    }

    /// <summary>
    /// One-based counterpart: ablityNum 1 to 3 maps to index 0 to 2 before the lookup.
    /// </summary>
    public int GetStaffAttributeOfNum(int ablityNum)
    {
        StaffAbility staffability = GetStaffAbilityOfNum(ablityNum - 1);
        return GetAttributeVaule(staffability);
    }

    /// <summary>
    /// Adds the equipment bonus for the same slot; StaffEquipVauleList is rebuilt on every call.
    /// </summary>
    public int GetStaffAttributeOfNumWithEquip(int ablityNum)
    {
        int vaule = GetStaffAttributeOfNum(ablityNum);
        vaule += StaffEquipVauleList()[ablityNum-1];
        return vaule;
    }



    //获取装备属性总值
    public int[] StaffEquipVauleList()
    {
        // For each equipped item id, parses the item template's base property string into rows and
        // adds the item's EquipVaule to slot j whenever row j's second column is positive.
        // Example: rows with second columns 5, 0 and 3 and an EquipVaule of 10 add 10 to slots 0
        // and 2. An empty equipList returns three zeros.
        int[] equipAttrbute = new int[3];

        for (int i = 0; i < equipList.Count; i++) {
            // Each equipped id has to exist in the client equipment cache, since the indexer is
            // used without a check.
            ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[equipList[i]];
            int[,] baseAttrbAry =  CommonFunction.StringToIntArray3(item.itemTemplate.m_baseproperty);
           int EquipVaule = EquipHandle.EquipVauleBySId(item.s_id);
            for (int j = 0; j < baseAttrbAry.GetLength(0); j++) {
                if (baseAttrbAry[j,1] > 0) {
                    equipAttrbute[j] = equipAttrbute[j] +=EquipVaule;
                }
            }
        }
        return equipAttrbute;

    }


    //获取员工的所有属性
    public int GetAllAttribute()
    {
        // Same sum as AllAttributeVaule: slots 1 to 3 without equipment.
        int AllAttribut = 0;
        for (int i = 0; i < 3; i++) {
            AllAttribut += GetStaffAttributeOfNum(i+1);
        }
        return AllAttribut;
    }

	/// <summary>
	///  获取员工的所有技能开火获取助力值
	/// </summary>
    public int GetFireYueli()
    {
        // Each nonzero skill id contributes the experience of the skills with lower consecutive
        // ids, starting one below it and stopping at the first id missing from the skill table;
        // the skill itself is not counted. With skill 1003 and table entries 1002 and 1001 but not
        // 1000, those two count. Slots holding 0 are skipped.
        int yueli = 0;
        for (int i = 0; i < skillList.Length; i++)
        {
            if (skillList[i] != 0)
            {
                bool IsHaveNext = true;
                int thisSkillId = skillList[i];
                thisSkillId--;
                while (IsHaveNext)
                {
                    if (MainScripts.GetDataBase.skill.ContainsKey(thisSkillId))
                    {
                        yueli += MainScripts.GetDataBase.skill[thisSkillId].m_experience;
                        thisSkillId--;
                    }
                    else
                    {
                        IsHaveNext = false;
                    }
                }
            }
        }
        // Sixty percent of the collected experience plus the template's initial experience,
        // truncated: 100 collected and 20 initial give 80.
        yueli = (int)(yueli * 0.6f + staffTemplate.m_Initialexp);
        return yueli;
    }




    public static string GetStaffAbilityName(StaffAbility staffAbility)
    {
        // Display label per ability; a value outside the cases gives an empty string.
        string name = string.Empty;
        switch (staffAbility)
        {
            case StaffAbility.Charm:
                name ="策划加成";
                break;
            case StaffAbility.Temp:
        name = "美术加成";
                break;
            case StaffAbility.Wisdom:
        name = "程序加成";
                break;
            case StaffAbility.Story:
        name = "玩法";
                break;
            case StaffAbility.Math:
                name = "关卡";
                break;
            case StaffAbility.System:
                name = "剧情";
                break;
            case StaffAbility.Role:
                name = "原画";
                break;
            case StaffAbility.Action:
                name = "动作";
                break;
            case StaffAbility.Effect:
                name = "特效";
                break;
            case StaffAbility.Stabi:
                name = "画面渲染";
                break;
            case StaffAbility.Effic:
                name = "人工智能";
                break;
            case StaffAbility.Engine:
                name = "数据交互";
                break;
            case StaffAbility.Media:
                name = "媒体";
                break;
            case StaffAbility.Activity:
                name = "活动";
                break;
            case StaffAbility.Represent:
                name = "代言";
                break;
        }
        return name;
    }

    /// <summary>
    /// 从基础模板中读取入职时的经验值
    /// </summary>
    public int UpStartExp(int lv = -1)
    {
        // Parses the template's m_model string into an int array and indexes it by startNum, or by
        // lv when one is passed; either index has to lie within the array.
        int[] staffUpStart = CommonFunction.StringToIntArray(staffTemplate.m_model);
        int upStartExp = staffUpStart[startNum];
        if (lv != -1)
        {
            upStartExp = staffUpStart[lv];
        }
        return upStartExp;
    }



    /// <summary>
    /// 从基础模板中读取贡献时的经验值
    /// </summary>
    public int ContributeExp()
    {
        // Reads the table entry for m_BaseId again instead of the cached staffTemplate, so it
        // reflects the current base id.
        BaseStaffTemplate baseTemplate = MainScripts.GetDataBase.staff[m_BaseId];
        int contributeExp = baseTemplate.m_Initialexp;
        return contributeExp;
    }

    /// <summary>
    /// 设置员工升级经验
    /// </summary>
    public void SetStartAndExp(int startNum ,int exp)
    {
        this.startNum = startNum;
        startExp = exp;
    }

    public void SetWorkState(int state)
    {
        workState = state;
    }

    /// <summary>
    /// Filters the company's staff dictionary by type into a new list on each call; empty when none
    /// match.
    /// </summary>
    public static List<Staff>StaffInType(StaffType staffType)
    {
        Dictionary<int, Staff> staffList = MainScripts.playDataManage.company.staffList;
        List<Staff> typeList = new List<Staff>();
        foreach (Staff staff in staffList.Values){
            if (staff.staffType == staffType)
            {
                typeList.Add(staff);
            }
        }
        return typeList;
    }

    public int AngelSurTime
    {
        set { angelSurTime = value; }
        get { return angelSurTime; }
    }


    public byte SpecilaType
    {
        set { specilaType = value; }
        get { return specilaType; }
    }

    /// <summary>
    /// Unequipped total of the three type abilities, recomputed on each read.
    /// </summary>
    public int AllAttributeVaule{
        get {
            int vaule = 0;
            for (int i = 1; i <= 3; i++)
            {
                vaule += GetStaffAttributeOfNum(i);
            }
           return  vaule;
        }
    }


    /// <summary>
    /// Returns the shared suit id only when at least four items are equipped and every one has the
    /// same m_suit as the first; otherwise 0. The local equipList hides the field, which is why the
    /// field is reached through this.equipList.
    /// </summary>
    public int IfActiveSuit()
    {
        int suitType = 0;
        Dictionary<int,ItemType> equipList = ClientSocketData.equip_Data.equitList_Read.itemList;
        if ( this.equipList.Count < 4)
        {
            return suitType;
        }
        ItemType item = ClientSocketData.equip_Data.equitList_Read.itemList[this.equipList[0]];
        int thisSuitType = item.itemTemplate.m_suit;
        for (int i = 0; i < this.equipList.Count; i++) {
            ItemType equip = ClientSocketData.equip_Data.equitList_Read.itemList[this.equipList[i]];
            if (equip.itemTemplate.m_suit != thisSuitType) {
                return suitType;
            }
        }
        suitType = thisSuitType;
        return suitType;
    }
}


/// <summary>
/// 员工属性
/// </summary>
public class StaffAttribute
{
    /// <summary>
    /// LoadAbilt sets it to 1, 2 or 3 for the staff type's abilities; the other entries stay 0.
    /// </summary>
    public short orderIndex = 0;//-1未解锁或者不显示
    public StaffAbility ability;
    public int lv = 0;
    public int exp = 0;
    public int vaule = 0;//每级加多少点
    /// <summary>
    /// Copied from the matching template field by LoadAbilt.
    /// </summary>
    public int baseVaule = 0;
    public StaffAttribute(){

    }

    public void SetData(int lv)
    {
        this.lv = lv;
    }

    public void SetData(int lv,int exp)
    {
        this.lv = lv;
        this.exp = exp;
    }

    public void SetData(int lv,int exp,int vaule)
    {
        this.lv = lv;
        this.exp = exp;
        this.vaule = vaule;
    }


}
