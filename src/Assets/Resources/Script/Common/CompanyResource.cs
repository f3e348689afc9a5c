/// <summary>
/// 公司资源的编号，与服务器下发的资源编号相同(Company_Data.CompanyResource_Read的键)：
/// 1粉丝 2资金 3研究点 4体力 5钻石 6阅历。可当int用，也可作CompanyInfo.companyResource的键
/// </summary>
public struct CompanyResource
{
    public const int CompanyFans = 1;
    public const int CompanyFund = 2;
    public const int CompanyStudy = 3;
    public const int CompanyEnergy = 4;
    public const int CompanyMasonry = 5;
    public const int CompanyYueLi = 6;

    /// <summary>
    /// The only field; equality, hashing and text all use it, so two values with the same id are
    /// interchangeable as dictionary keys.
    /// </summary>
    private int id;

    public static implicit operator int(CompanyResource resource)
    {
        return resource.id;
    }

    /// <summary>
    /// Any int converts, with no range check, so CompanyResource r = 9 holds 9.
    /// </summary>
    public static implicit operator CompanyResource(int id)
    {
        CompanyResource resource;
        resource.id = id;
        return resource;
    }

    public override bool Equals(object obj)
    {
        // A boxed int never compares equal here: Equals(2) is false even when id is 2, because obj
        // must be a CompanyResource.
        return obj is CompanyResource && ((CompanyResource)obj).id == id;
    }

    public override int GetHashCode()
    {
        // Returning id keeps hashes equal whenever Equals is true.
        return id;
    }

    public override string ToString()
    {
        return id.ToString();
    }
}
