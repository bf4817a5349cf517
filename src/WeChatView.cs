/*
 * View whose UIPanel becomes transparent on Awake, enable and disable. Only Show makes it visible,
 * and Hide makes it transparent again without deactivating it.
 */
using UnityEngine;

public class WeChatView : View {

    protected override void Awake(){
	    
		base.Awake();

		GetComponent<UIPanel>().alpha = 0.0f;
	}

	public override void OnDisable()
	{
		base.OnDisable();
		GetComponent<UIPanel>().alpha = 0.0f;
	}

	public override void OnEnable()
	{
		base.OnEnable();
		GetComponent<UIPanel>().alpha = 0.0f;
	}

	public void Hide()
	{
		GetComponent<UIPanel>().alpha = 0.0f;
	}

	public void Show()
	{
		GetComponent<UIPanel>().alpha = 1.0f;
	}
}
