// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): each call is only logged.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static void Event(string eventId) { Debug.Log("Umeng Event " + eventId); }
    }

    ///<summary>game analytics: money paid, items bought and used, rewards given</summary>
    public class GA : Analytics
    {
        public enum Gender { Unknown = 0 }
        public enum PaySource { AppStore = 1 }
        public enum BonusSource { Source2 = 2, Source3 = 3, Source4 = 4, Source6 = 6, Source7 = 7, Source9 = 9, Source10 = 10 }

        public static void Pay(double cash, PaySource source, double coin) { Debug.Log("Umeng Pay " + cash + " " + source + " " + coin); }

        public static void Buy(string item, int amount, double price) { Debug.Log("Umeng Buy " + item + " " + amount + " " + price); }

        public static void Use(string item, int amount, double price) { Debug.Log("Umeng Use " + item + " " + amount + " " + price); }

        public static void Bonus(double coin, BonusSource source) { Debug.Log("Umeng Bonus " + coin + " " + source); }

        public static void Bonus(string item, int amount, double price, BonusSource source) { Debug.Log("Umeng Bonus " + item + " " + amount + " " + price + " " + source); }

        public static void SetUserInfo(string userId, Gender gender, int age, string platform) { Debug.Log("Umeng SetUserInfo " + userId + " " + gender + " " + age + " " + platform); }

        public static void SetUserLevel(string level) { Debug.Log("Umeng SetUserLevel " + level); }
    }
}
