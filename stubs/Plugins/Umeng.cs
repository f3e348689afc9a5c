// Stand-in for the Umeng analytics SDK.
namespace Umeng { }
