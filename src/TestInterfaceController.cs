/*
 * Builds a test menu: each button is renamed "game1", "game2" and so on and shows that name as its
 * label. Clicking a button stores its index in TestInterfaceHelper and loads the level with the
 * lowercased name.
 */
using EduUtils.Interface.Navigation;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TestInterfaceController : MonoBehaviour {
	public Button[] _gameButtons;

	private void Start(){
		for (int i = 0; i < _gameButtons.Length; i++)
		{
			// j copies i so that each lambda keeps its own index rather than the loop's final
			// value.
			int j = i;
			var button = _gameButtons[i];
			button.name = "game" + (i + 1);
			button.GetComponentInChildren<TMP_Text>().text = button.name;
			button.onClick.AddListener((() => {
				var name = button.name.ToLower();
				TestInterfaceHelper._currentPlayedGame = j;
				Navigator.getInstance().LoadLevel(name);
			}));

		}
		Debug.Log(TestInterfaceHelper._currentPlayedGame);
		// Reselects the last played game's button, so the stored index must be below the button
		// count.
		_gameButtons[TestInterfaceHelper._currentPlayedGame].Select();
	}

}
