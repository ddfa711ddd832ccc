/*
 * Listens to a Toggle on the same object: checking it shows Menu and hides Panel, and unchecking
 * does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;


public class SwitchPanels : MonoBehaviour {

	public GameObject Menu;
	public GameObject Panel;

    void Awake()
    {
        Toggle toggle = this.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleClick);
    }

    public void OnToggleClick(bool isActive)
    {
        Menu.SetActive(isActive);
        Panel.SetActive(!isActive);

    }
}
