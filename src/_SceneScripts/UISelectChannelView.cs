/*
 * Fills grade labels S, A, B and C with a score cut to one decimal place, using each label's
 * current text as the format pattern.
 */
using UnityEngine;

public class UISelectChannelView : MonoBehaviour {

	public UILabel labelS;
	public UILabel labelA;
	public UILabel labelB;
	public UILabel labelC;

	/// <summary>
	/// index 0–3 picks S, A, B or C. The label's text must contain {0}, which is replaced by the
	/// score in parentheses followed by 分.
	/// </summary>
	public void SetGradeLabel(int index, float point)
	{
		UILabel l = null;
		switch (index) 
		{
			case 0:
				l = labelS;
				break;
			case 1:
				l = labelA;
				break;
			case 2:
				l = labelB;
				break;
			case 3:
				l = labelC;
				break;
			default:
				break;
		}
		string pointStr = FloatToPoint(point, 1);
		l.text = string.Format( l.text, "(" + pointStr + ")分");

	}

	/// <summary>
	/// Truncates rather than rounds: 3.96 with 1 gives "3.9". A value whose string has no '.' is
	/// returned unchanged.
	/// </summary>
	public string FloatToPoint(float vaule, int pointAfterCount){
		string str = vaule.ToString ();
		int indexPoint = str.IndexOf ('.');
		if (indexPoint > -1) {
			int temp = indexPoint+1+pointAfterCount;
			if( temp <= str.Length ){
				str = str.Substring (0,temp);
			}
		}
		return str;
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
