/*
 * Awake finds the tab's UIPanelBase and every ShopWindowBuyControl under it. It links each control
 * back with SetTab and keeps them. Each public method then passes its call to every kept control,
 * in the order found. Showing a tab brings in its panel and calls OnTabShow on each control.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of the shop window. It shows and hides with its panel and hands the shop's events on to the buy
/// controls under it.
/// </summary>
public class ShopWindowTab : MonoBehaviour
{
	public ShopWindow.ETabs m_TabType;
	private UIPanelBase m_Panel;
	private ShopWindowBuyControl[] m_Controls;

	void Awake()
	{
		m_Panel = (UIPanelBase)GetComponent(typeof(UIPanelBase));
		// GetComponentsInChildren includes this object and its children; a control added under the
		// tab after Awake is not in m_Controls.
		Component[] controls = GetComponentsInChildren(typeof(ShopWindowBuyControl));
		m_Controls = new ShopWindowBuyControl[controls.Length];
		for (int i = 0; i < controls.Length; ++i)
		{
			m_Controls[i] = (ShopWindowBuyControl)controls[i];
			m_Controls[i].SetTab(this);
		}
	}

	public void ShowInstant()
	{
		m_Panel.BringIn();
		ForEachControl(control => control.OnTabShow());
	}

	public void HideInstant()
	{
		// Unlike ShowInstant, hiding calls no control method.
		m_Panel.Dismiss();
	}

	public void OnShopShow()
	{
		ForEachControl(control => control.OnShopShow());
	}

	public void OnShopHide()
	{
		ForEachControl(control => control.OnShopHide());
	}

	public void OnPurcheaseMade()
	{
		ForEachControl(control => control.OnPurcheaseMade());
	}

	public void InitializeForGPlay(List<GoogleSkuInfo> products)
	{
		ForEachControl(control => control.InitializeForGPlay(products));
	}

	public void InitializeForAmazon(List<AmazonItem> products)
	{
		ForEachControl(control => control.InitializeForAmazon(products));
	}

	public void InitializeForWT(GameStoreManagerWT_product[] products)
	{
		ForEachControl(control => control.InitializeForWT(products));
	}

	public void OnOnlinePurcheaseSuccessful(string product_id)
	{
		ForEachControl(control => control.OnOnlinePurcheaseSuccessful(product_id));
	}

	/// <summary>
	/// With no controls, every relayed call does nothing.
	/// </summary>
	void ForEachControl(System.Action<ShopWindowBuyControl> call)
	{
		for (int i = 0; i < m_Controls.Length; ++i)
		{
			call(m_Controls[i]);
		}
	}
}
