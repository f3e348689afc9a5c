// Stand-in for the App Store purchase bridge (AppStore) and its receipt book (AppstroeOrderManger): no purchase goes through, so there is no receipt.
using UnityEngine;

public class AppStore
{
    ///<summary>the receipt of the last purchase: none</summary>
    public static string Receipent;

    ///<summary>would start the App Store purchase; here it does not go through and nothing calls back</summary>
    public static void SetBuyAppstore(int idx) { Debug.Log("AppStore.SetBuyAppstore " + idx + ": unpaid"); }
}

///<summary>the receipts kept until the server has credited them; there are none here</summary>
public class AppstroeOrderManger
{
    public static readonly AppstroeOrderManger Instance = new AppstroeOrderManger();

    public void Remove(string receipt) { }
}
