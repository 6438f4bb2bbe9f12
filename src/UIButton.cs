/*
 * Runs its own hit test instead of UI events. The mouse position, taken as an offset from screen
 * centre, is tested against a rect centred on anchoredPosition. A press inside locks the button,
 * and a release while still inside counts as a click. While the button is held, the image eases
 * toward a larger scale, then eases back. Update polls Clicked each frame while the button is
 * interactable.
 */
using UnityEngine.UI;
using UnityEngine;

[System.Serializable]
public class UIButton : MonoBehaviour
{
	public Image image;

	public Color colorNormal;

	public Color colorActive;

	public float scaleFactor;

	public float durFactor;

	private bool btnLocked;

	private Vector2 fxSize;

	private RectTransform t;

	private UnityEngine.UI.Button btn;

	public UIButton()
	{
		colorNormal = new Color32(107, 104, 98, 255);
		colorActive = new Color32(103, 196, 253, 255);
		scaleFactor = 1.4f;
		durFactor = 10f;
	}

	public void Start()
	{
		fxSize = Vector2.one;
		t = GetComponent<RectTransform>();
		btn = GetComponent<UnityEngine.UI.Button>();
	}

	public void Update()
	{
		if (image.enabled)
			image.transform.localScale = Vector2.Lerp(image.transform.localScale, fxSize, Time.deltaTime * durFactor);
		if (btn.interactable)
			Clicked();
	}

	public bool Clicked()
	{
		Rect rect = new Rect(t.anchoredPosition.x - t.rect.width / 2f, t.anchoredPosition.y - t.rect.height / 2f, t.rect.width, t.rect.height);
		// On a 1920x1080 screen, a mouse at (960,540) gives an offset of (0,0).
		Vector2 mouseOffset = Input.mousePosition - (Vector3)new Vector2(Screen.width / 2f, Screen.height / 2f);
		bool clicked = false;
		bool useButton = false;
		// While the menu's input blocker is active, the button neither highlights nor locks.
		if (rect.Contains(mouseOffset) && !Globals.menu.inputBlocker.activeSelf)
		{
			if (Input.GetMouseButtonDown(0))
				btnLocked = true;
			if (btnLocked)
			{
				fxSize = Vector2.one * scaleFactor;
				useButton = true;
				image.enabled = true;
			}
		}
		else
			fxSize = Vector2.one;
		// A release anywhere clears the lock. It counts as a click only if the pointer is inside
		// on the release frame.
		if (Input.GetMouseButtonUp(0))
		{
			if (btnLocked && useButton)
				clicked = true;
			btnLocked = false;
			fxSize = Vector2.one;
			image.enabled = true;
		}
		return clicked;
	}
}
