//各部分之间交换的数据
public class Exchange {
	public static CircleTpye CT;		// 固定齿轮: 圆环(Ring) 或 圆(Round), set by StaticCircle
	public static bool isChangeGear;
	public static bool HaveSave;
	public static string name;			// 涂色书名, set by PanelIner
	public static int id;				// 涂色图编号
}
