/*
 * Five Staff subclasses whose constructors each set staffType, so choosing the class picks the
 * staff category; Administrative sets StaffType.Boss.
 */
#region Header
#endregion

#region Generic Staff class
public class Administrative : Staff {
    public Administrative(){ staffType = StaffType.Boss; }
}
public class Artist : Staff {
    public Artist() { staffType = StaffType.Artist; }
}
public class Designer : Staff {
    public Designer() { staffType = StaffType.Designer; }
}
public class Market : Staff {
    public Market() { staffType = StaffType.Market; }
}
public class Programmer : Staff {
    public Programmer() { staffType = StaffType.Programmer; }
}
#endregion
