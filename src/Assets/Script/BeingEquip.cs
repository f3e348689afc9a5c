namespace BeingClient
{
    public class BeingEquip
    {
        /// <summary>
        /// 老板考试的能力类型（与服务器约定的4~6）
        /// </summary>
        public enum CharacterType
        {
            develop = 4,    //研发
            relations = 5,  //公关
            make = 6,       //制作
        }
    }
}
