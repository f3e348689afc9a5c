/*
 * Exercises the equipment panel and the backpack through the same typed lines that player input
 * goes through. Each test starts the game with Open, which enters the main view with equip.txt
 * plus any named reply file and opens the panel, or with AtMainView alone when the panel must stay
 * closed. Actions are UI messages sent with Send. Because replies arrive on socket threads, checks
 * wait with Until for a toast, label or request before reading labels, object presence or the
 * static item data in ClientSocketData.equip_Data. Cell turns a cell index into its page path, and
 * Text and PackAt read what a label or cell shows.
 */
using System;
using UnityEngine;
using Xunit;
using static GameRun;

///<summary>
/// equipment and the backpack (EquipHandle, Equip_Data 29). replies/equip.txt brings the backpack
/// (201 策划笔记本 and 3 资金袋 in it; 林小策 wears 202 203 204, the rest of the suit) and the staff on entering
///</summary>
[Collection("Engine")]
public class EquipJobTests
{
    /// <summary>
    /// Path of the label naming the staff member whose equipment the panel shows; Open waits on it,
    /// and so do the tests that switch staff.
    /// </summary>
    const string Staff = "EquipPanel/public/staffInfo/name/nameLabel";
    /// <summary>
    /// Prefixes for the strengthen and upgrade tabs of the intensify panel; each assert appends the
    /// rest of the path, and Text adds the Anchor root.
    /// </summary>
    const string Strength = "EquipPanel/IntensifyPanel/strength/";
    const string UpGrade = "EquipPanel/IntensifyPanel/upGrade/";

    [Fact]
    public void OpenTheBackpackSwitchStaffAndShowItemTips()
    {
        using GameRun run = Open();
        // Stack labels read X followed by the count, so cell 0 holds one item and cell 1 holds
        // three; cell 2 has no goods object.
        Assert.Equal("X1", Text(Cell(0) + "/num"));
        Assert.Equal("X3", Text(Cell(1) + "/num"));
        Assert.False(Active("Anchor/" + Cell(2)));
        //3行开放，第16格起上锁
        Assert.False(Active("Anchor/" + Cell(14, "lock")));
        // Rows are five cells wide: three open rows cover indices 0 to 14, so index 14 has no lock
        // object and index 15, the first cell of the fourth row, has one.
        Assert.True(Active("Anchor/" + Cell(15, "lock")));

        // Switching to the staff member at index 1 changes the name label, and only the left arrow
        // stays shown there.
        Send("send ChangeStaffEquip 1");
        Assert.Equal("陈策划", Text(Staff));
        Assert.True(Active("Anchor/EquipPanel/public/staffInfo/left"));
        Assert.False(Active("Anchor/EquipPanel/public/staffInfo/right"));
        //没有美术：不显示员工
        Send("send StaffEquitChooseButton 3");
        Assert.False(Active("Anchor/EquipPanel/public/staffInfo"));
        // Item tips can be opened by item id alone, without a backpack cell; the info label keeps
        // its colour markup in its text.
        Send("send OpenItemTipsByBid 30020");
        Assert.Equal("行业杂志", Text("ItemTips/equipInfo/name"));
        Assert.Equal("[004374]道具用途：使用后获得100阅历", Text("ItemTips/equipInfo/info/info"));

        //别的窗口(员工页签的装备)打开某个员工的背包
        Send("send CloseEquipPanel");
        EquipHandle equip = MainScripts.GetAnchor.GetComponent<EquipHandle>();
        // OpenStaffFoster is a coroutine, so it needs a MonoBehaviour to run on, here the
        // StaffStateHandle on the same Anchor object; it completes over later frames, hence the
        // wait of up to 300 frames for the name.
        MainScripts.GetAnchor.GetComponent<StaffStateHandle>().StartCoroutine(equip.OpenStaffFoster(3));
        Assert.True(Until(() => Text(Staff) == "陈策划", 300));
        // After reopening by this path, the backpack is drawn again and cell 1 still shows the
        // stack of three.
        Assert.Equal("X3", Text(Cell(1) + "/num"));
    }

    [Fact]
    public void WearAnItemAndTheFourthPieceCompletesTheSuit()
    {
        using GameRun run = Open("equip_wear");
        // Index 2 of the staff list wears 202, 203 and 204; with three pieces no suit is active
        // and the first attribute totals 5.
        Staff staff = MainScripts.playDataManage.company.staffList[2];
        Assert.Equal(0, staff.IfActiveSuit());
        Assert.Equal(5, staff.StaffEquipVauleList()[0]);
        // PackClick 0 selects cell 0, the 201 piece, and opens the equipment tips showing its
        // attribute of 10 before it is worn.
        Send("send PackClick 0");
        Assert.Equal("策划笔记本(1代)", Text("EquipPanel/Tips/equipTips/equipInfo/name"));
        Assert.Equal("10", Text("EquipPanel/Tips/equipTips/equipInfo/attribute/num"));
        Send("send UseEquipClick");

        // The toast comes only after the server reply, so the test waits up to 300 frames on the
        // screen dump before reading any state.
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 玩法+10"), 300));
        Assert.False(Active("Anchor/" + Cell(0)));
        // The worn piece is appended after the existing ones; the fourth piece sets IfActiveSuit
        // to 1 and the first attribute becomes 5 + 10 = 15.
        Assert.Equal(new[] { 202, 203, 204, 201 }, staff.equipList);
        Assert.Equal(1, staff.IfActiveSuit());
        Assert.Equal(5 + 10, staff.StaffEquipVauleList()[0]);
        // The suit effect is drawn as child objects under the first worn slot, so a positive child
        // count is how activation shows on screen.
        Assert.True(GameObject.Find("Anchor/EquipPanel/public/staffInfo/Equip/Item0/suitEffect").transform.childCount > 0);
        Send("send ClickStaffEquipHandle 201");
        // The worn-piece tips now mark the suit effect as active in the highlight colour, with the
        // next level's effect after the newline.
        Assert.Equal("[004375]套装效果：稳定性提升10%[e24911](已激活)[-]\n下一级效果：稳定性提升15%", Text("EquipPanel/Tips/equipPutOutTips/equipInfo/info/Label"));
    }

    [Fact]
    public void TakeAnItemOff()
    {
        using GameRun run = Open("equip_off", () => ClientSocketData.equip_Data.equitList_Read.itemList.ContainsKey(102));
        Send("send ClickStaffEquipHandle 202");
        Assert.Equal("策划手册", Text("EquipPanel/Tips/equipPutOutTips/equipInfo/name"));
        Assert.Equal("+10", Text("EquipPanel/Tips/equipPutOutTips/equipInfo/attribute/num"));
        // Before removal the same suit text shows as not active, in black, because only three
        // pieces are worn.
        Assert.Equal("[004375]套装效果：稳定性提升10%[000000](未激活)[-]\n下一级效果：稳定性提升15%", Text("EquipPanel/Tips/equipPutOutTips/equipInfo/info/Label"));
        Send("send UsePutOutClick");

        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 关卡-10"), 300));
        // After removal the staff keeps 203 and 204 in that order, and the piece's state in the
        // item data drops to 0.
        Assert.Equal(new[] { 203, 204 }, MainScripts.playDataManage.company.staffList[2].equipList);
        Assert.Equal(0, ClientSocketData.equip_Data.equitList_Read.itemList[202].state);
        //背包：201、5本杂志、3个资金袋之后
        Assert.Equal(202, PackAt(7).s_id);
        Assert.False(Active("Anchor/EquipPanel/public/staffInfo/Equip/Item1"));
    }

    [Fact]
    public void UseAnItem()
    {
        using GameRun run = Open("equip_wear");
        // Cell 1 holds item 101, a stack of three, so the plain item tips open rather than the
        // equipment tips, with a use-all button.
        Send("send PackClick 1");
        Assert.Equal("资金袋", Text("EquipPanel/Tips/ItemTips/equipInfo/name"));
        Assert.Equal("X3", Text("EquipPanel/Tips/ItemTips/equipInfo/num"));
        Assert.True(Active("Anchor/EquipPanel/Tips/ItemTips/button/All"));
        Send("send UseItemClick");

        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 资金+100"), 300));
        // Using one decrements the stack: the cell label and the open tips both go from X3 to X2,
        // and num in the item data goes from 3 to 2.
        Assert.True(Until(() => Text(Cell(1) + "/num") == "X2", 100));
        Assert.Equal("X2", Text("EquipPanel/Tips/ItemTips/equipInfo/num"));
        Assert.Equal(2, ClientSocketData.equip_Data.equitList_Read.itemList[101].num);
    }

    [Fact]
    public void UseAllOfAnItem()
    {
        using GameRun run = Open("equip_wear");
        Send("send PackClick 1");
        Send("send UseAllItemClick");

        // Use-all is checked on the wire: LastSent returns the body of the latest (29, 2) request,
        // positioned after its header. Tuple elements are evaluated left to right, so the three
        // reads consume a byte and two ints in wire order: 1, item 101 and the whole count, 3.
        Assert.True(Until(() => run.LastSent(29, 2) != null, 100));
        Read_Cache use = run.LastSent(29, 2);
        Assert.Equal((1, 101, 3), (use.ReadByte(), use.ReadInt(), use.ReadInt()));
    }

    [Fact]
    public void SellAnItemOnceConfirmed()
    {
        using GameRun run = Open("equip_off", () => ClientSocketData.equip_Data.equitList_Read.itemList.ContainsKey(102));
        Send("send PackClick 0");
        Send("send SellEquipClick");
        // Selling asks first, and until the confirm is answered no (29, 2) request has gone out.
        Assert.Equal("是否确认出售策划笔记本", Text("ChooseTipPanel/ChooseTipPanel_Label"));
        Assert.DoesNotContain((29, 2), run.Sent());
        Send("send ChooseTipWindow_Yes");

        // After confirming, cell 0 empties, 201 leaves the item data, and both the confirm dialog
        // and the tips close.
        Assert.True(Until(() => !Active("Anchor/" + Cell(0)), 300));
        Assert.False(ClientSocketData.equip_Data.equitList_Read.itemList.ContainsKey(201));
        Assert.False(Active("Anchor/ChooseTipPanel"));
        Assert.False(Active("Anchor/EquipPanel/Tips/equipTips"));
    }

    [Fact]
    public void BuyALockedRowOfTheBackpack()
    {
        using GameRun run = Open("equip_wear");
        //第6行：要买3行，20+40+60
        Send("send PackClick 25");
        // A locked cell is priced with every row up to it: cell 25 is in the sixth row (25 / 5 + 1
        // = 6), three rows past the three open ones, so the cost is 120; cell 15 needs only the
        // fourth row, at 20.
        Assert.Equal("3", Text("EquipPanel/Tips/BuyPackTips/info/row"));
        Assert.Equal("X120", Text("EquipPanel/Tips/BuyPackTips/info/cost"));
        Send("send PackClick 15");
        Assert.Equal("1", Text("EquipPanel/Tips/BuyPackTips/info/row"));
        Assert.Equal("X20", Text("EquipPanel/Tips/BuyPackTips/info/cost"));
        Send("send BuyRow_Click");

        // The purchase counts once the row count in the item data reaches 4; then indices 15 to 19
        // open and index 20, the first cell of the fifth row, stays locked.
        Assert.True(Until(() => ClientSocketData.equip_Data.equitList_Read.row == 4, 300));
        Assert.False(Active("Anchor/EquipPanel/Tips/BuyPackTips"));
        Assert.False(Active("Anchor/" + Cell(19, "lock")));
        Assert.True(Active("Anchor/" + Cell(20, "lock")));
    }

    [Fact]
    public void StrengthenAnItem()
    {
        using GameRun run = Open("equip_wear");
        // The test first waits, up to 3000 frames, for the company to reach level 2 before opening
        // the strengthen tab.
        Assert.True(Until(() => MainScripts.playDataManage.company.companyInfo.m_CompanyLevel == 2, 3000));
        // Tab 1 switches to the intensify panel, and clicking a worn piece loads it there.
        Send("send ChooseEquipTab 1");
        Send("send ClickStaffEquipHandle 202");
        Assert.Equal("策划手册(1代)", Text(Strength + "goodsInfo/name"));
        Assert.Equal("12", Text(Strength + "goodsInfo/up/nextVaule"));
        Assert.Equal("510", Text(Strength + "goodsInfo/cost/cost"));
        Send("send SendStrength");

        // After the reply the level label reads 2, the former next value 12 becomes the current
        // one, and the next step shows 16.
        Assert.True(Until(() => Text(Strength + "goodsInfo/lv/lv") == "2", 300));
        Assert.Equal("12", Text(Strength + "goodsInfo/up/nowVaule"));
        Assert.Equal("16", Text(Strength + "goodsInfo/up/nextVaule"));
        Assert.Equal(2, ClientSocketData.equip_Data.equitList_Read.itemList[202].level);
    }

    [Fact]
    public void UpgradeAnItemToTheNextGeneration()
    {
        using GameRun run = Open("equip_off", () => ClientSocketData.equip_Data.equitList_Read.itemList.ContainsKey(102));
        Send("send ChooseEquipTab 1");
        Send("send ClickStaffEquipHandle 202");
        // The upgrade tab names the piece with + and its generation; the cost is 2, and costHave
        // shows the held amount followed by a slash.
        Assert.Equal("策划手册+1", Text(UpGrade + "goodsInfo/name"));
        Assert.Equal("2", Text(UpGrade + "goodsInfo/cost/cost"));
        Assert.Equal("5/", Text(UpGrade + "goodsInfo/cost/costHave"));
        Send("send SendUpGrade");

        // One upgrade makes the generation 2: the cost goes from 2 to 4, and the worn slot's icon
        // switches to the sprite with suffix _2.
        Assert.True(Until(() => Text(UpGrade + "goodsInfo/grade/nowGrade") == "2", 300));
        Assert.Equal("策划手册+2", Text(UpGrade + "goodsInfo/name"));
        Assert.Equal("20", Text(UpGrade + "goodsInfo/up/nowVaule"));
        Assert.Equal("4", Text(UpGrade + "goodsInfo/cost/cost"));
        Assert.Equal("item11020_2", GameObject.Find("Anchor/EquipPanel/public/staffInfo/Equip/Item1/icon").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ItemsDroppedIntoAFullBackpackAreSoldAndNewItemsArePushed()
    {
        using GameRun run = AtMainView("equip", "equip_off");
        Assert.True(Until(() => Active("Anchor/ItemFullTips"), 300));
        // The full-pack tips price the dropped item at 300 and offer one more row for 20, the
        // fourth-row price seen in the buy test.
        Assert.Equal("300", Text("ItemFullTips/itemList/item0/price"));
        Assert.Equal("X20", Text("ItemFullTips/btn/OpenPick/cost"));
        Assert.Equal(0, ClientSocketData.equip_Data.pickFull_Read.len);
        Assert.True(Until(() => Screen().Contains("背包已满，领取失败"), 100));
        //一次推送两件(背包没打开)：已有的资金袋加1，新的行业杂志也进背包
        Assert.True(Until(() => ClientSocketData.equip_Data.equitList_Read.itemList.ContainsKey(102), 100));
        // The stacks grow in place: item 102 is present with 5, and item 101 goes from 3 to 4.
        Assert.Equal(5, ClientSocketData.equip_Data.equitList_Read.itemList[102].num);
        Assert.Equal(4, ClientSocketData.equip_Data.equitList_Read.itemList[101].num);

        Send("send ItemFullSell");
        Assert.True(Until(() => !Active("Anchor/ItemFullTips"), 300));
        // Selling the dropped items closes the tips and sends (29, 11).
        Assert.True(Until(() => run.Sent().Contains((29, 11)), 100));
        //出售掉落的道具不开新的一行
        Until(() => false, 30);
        Assert.Equal(3, ClientSocketData.equip_Data.equitList_Read.row);
    }

    [Fact]
    public void StrengtheningStopsAtTheCompanyLevelAndUpgradingAtTheTenthGeneration()
    {
        using GameRun run = Open();
        Assert.True(Until(() => MainScripts.playDataManage.company.companyInfo.m_CompanyLevel == 2, 3000));
        //升级后办公室按默认回包的座位刷新：2级开启的座位可以买了
        Assert.True(Until(() => Active("SceneRoot/Scene/senceUI(Clone)/unlockBtn/unlock5_2"), 300));
        // Piece 202 can still be strengthened and upgraded: the up button is shown, and the
        // upgrade button offers the next generation.
        Send("send ChooseEquipTab 1");
        Send("send ClickStaffEquipHandle 202");
        Assert.True(Active("Anchor/" + Strength + "upButton/Button"));
        Assert.Equal("更新换代", Text(UpGrade + "Button/Label"));
        //公司2级：2级的装备不能再强化；10代：满级
        Send("send ClickStaffEquipHandle 203");
        // For 203 the strengthen button is replaced by its disabled form, and the upgrade button
        // reads full, has its collider disabled so taps do nothing, and hides its cost.
        Assert.False(Active("Anchor/" + Strength + "upButton/Button"));
        Assert.True(Active("Anchor/" + Strength + "upButton/UnButton"));
        Assert.Equal("已满级", Text(UpGrade + "Button/Label"));
        Assert.False(GameObject.Find("Anchor/" + UpGrade + "Button").GetComponent<BoxCollider>().enabled);
        Assert.False(Active("Anchor/" + UpGrade + "goodsInfo/cost"));
        Assert.Equal("策划白板+9", Text(UpGrade + "goodsInfo/name"));
    }

    [Fact]
    public void AFullBackpackTakesNoGiftBagAndOffersNoMoreRows()
    {
        using GameRun run = Open("equip_full", () => Active("Anchor/ItemFullTips"));
        // Both checks read the panel's own count: CheckIfPackFull is true and SurPackNum reports
        // no free cell.
        Assert.True(MainScripts.GetAnchor.GetComponent<EquipHandle>().CheckIfPackFull());
        Assert.Equal(0, MainScripts.GetAnchor.GetComponent<EquipHandle>().SurPackNum());
        // Cell 74 is on the fifth page (74 / 15 = 4) and is the last of the 75 cells.
        Send("send PackClick 74");
        Send("send UseItemClick");
        // The trailing newline ends the match at this toast, so the longer pickup-failure text
        // that begins with the same words cannot satisfy it.
        Assert.True(Until(() => Screen().Contains("WindWorlds(Clone): 背包已满\n"), 100));
        Until(() => false, 30);
        // After 30 more frames there is still no use request (29, 2), so the client turns the
        // action down itself.
        Assert.DoesNotContain((29, 2), run.Sent());
        //15行已满：不再提供开格子
        Assert.False(Active("Anchor/ItemFullTips/btn/OpenPick"));
    }

    [Fact]
    public void RefusedRequestsChangeNothing()
    {
        using GameRun run = Open("equip_refused");
        // The actions go out back to back. Waiting for the strengthen request (29, 4), the last
        // one sent, and then 30 frames gives every reply time to arrive before the asserts check
        // that none of them changed anything.
        Send("send PackClick 0");
        Send("send UseEquipClick");
        Send("send PackClick 15");
        Send("send BuyRow_Click");
        Send("send ChooseEquipTab 1");
        Send("send ClickStaffEquipHandle 202");
        Send("send SendStrength");
        Assert.True(Until(() => run.Sent().Contains((29, 4)), 300));
        Until(() => false, 30);

        Assert.True(Active("Anchor/" + Cell(0)));
        Assert.Equal(3, MainScripts.playDataManage.company.staffList[2].equipList.Count);
        Assert.Equal(3, ClientSocketData.equip_Data.equitList_Read.row);
        Assert.True(Active("Anchor/" + Cell(15, "lock")));
        Assert.Equal("1", Text(Strength + "goodsInfo/lv/lv"));
    }

    ///<summary>logged in with the backpack (replies/equip.txt and the test's own), the backpack open at 林小策</summary>
    static GameRun Open(string replies = null, Func<bool> entered = null)
    {
        // A null name loads only equip.txt; otherwise the named file's replies are added after it.
        GameRun run = replies == null ? AtMainView("equip") : AtMainView("equip", replies);
        // Entering is complete when the three staff are loaded and, if given, the test's own
        // condition holds; only then is the panel opened, so it draws the final data.
        Assert.True(Until(() => MainScripts.playDataManage.company.staffList.Count == 3 && (entered == null || entered()), 300));
        Send("send OpenEquipHandle");
        // The panel opens at its default staff member, whose equipment the later asserts assume.
        Assert.True(Until(() => Text(Staff) == "林小策", 300));
        return run;
    }

    static string Cell(int index, string part = "goods")
    {
        // Cells are grouped in pages of 15, with the page container named by index / 15: Cell(25)
        // gives .../equipList/1/goodsItem25/goods. The path has no Anchor root, so callers add it
        // for Active, and Text adds it itself.
        return "EquipPanel/EquipPanel/equipList/equipList/" + index / 15 + "/goodsItem" + index + "/" + part;
    }

    static PackType PackAt(int index)
    {
        // The PackType sits on the cell's parent, the goodsItem object, not on the child that Cell
        // names.
        return GameObject.Find("Anchor/" + Cell(index)).transform.parent.GetComponent<PackType>();
    }

    static string Text(string path)
    {
        // Label gives null when the object is not in the scene, so a missing label fails the
        // equality asserts.
        return Label("Anchor/" + path);
    }

    [Fact]
    public void UpgradeAnItemToTheThirdGeneration()
    {
        using GameRun run = Open("tables_equip", () => ClientSocketData.equip_Data.equitList_Read.itemList[202].grade == 2);
        Send("send ChooseEquipTab 1");
        Send("send ClickStaffEquipHandle 202");
        Assert.Equal("策划手册+2", Text(UpGrade + "goodsInfo/name"));
        Send("send SendUpGrade");
        // One upgrade takes the piece to generation 3, and the cost shown for the next step is 6.
        Assert.True(Until(() => Text(UpGrade + "goodsInfo/grade/nowGrade") == "3", 300));
        Assert.Equal("策划手册+3", Text(UpGrade + "goodsInfo/name"));
        Assert.Equal("6", Text(UpGrade + "goodsInfo/cost/cost"));
    }
}
