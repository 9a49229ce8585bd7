// The example's title scene: the size buttons and the title's other parts, wired as the scripts
// expect; art and sound are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Title() {
		MainCamera(new Vector3(0, 0, -10), Quaternion.identity);
		Transform canvas = UI("Canvas", null, typeof(Canvas)).transform;
		Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>().heartsDisplay = Label("Hearts", canvas, "0");
		TitleScreenButtons sizes = UI("SizeButtons", canvas, typeof(TitleScreenButtons)).GetComponent<TitleScreenButtons>();
		GameObject five = Bounce("5x5", canvas, "5x5"), six = Bounce("6x6", canvas, "6x6"), seven = Bounce("7x7", canvas, "7x7");
		sizes.button5x5 = five.GetComponent<bounceButton>();
		sizes.button6x6 = six.GetComponent<bounceButton>();
		sizes.button7x7 = seven.GetComponent<bounceButton>();
		sizes.text5x5 = five.transform.GetChild(0).GetComponent<Text>();
		sizes.text6x6 = six.transform.GetChild(0).GetComponent<Text>();
		sizes.text7x7 = seven.transform.GetChild(0).GetComponent<Text>();
		sizes.colorTextEnabled = Color.white;
		sizes.colorTextDisabled = grey;
	}
}
