// Stand-in for NGUI: UILabel.
public class UILabel { }
