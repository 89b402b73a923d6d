/*
 * A store header tab that shows an icon and a label for its shop category, and grows and swaps its
 * background while it is selected. On each enable it joins the toggle group, listens to its
 * Toggle's value changes and fills the icon and text from tagCategory. On disable it removes that
 * listener. onValueChanged compares against its own remembered value, so a repeated notification
 * with the same value is dropped. Only a change to on tells the StoreUI which category was chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using WelrinorShop = Welrinor.WelrinorShop;

[RequireComponent (typeof(LayoutElement), typeof(Toggle))]
[ExecuteInEditMode]
public class HeaderToggle : MonoBehaviour
{
	/// <summary>
	/// Preferred layout sizes for the two states. A selected tab is 50 wider (400 to 450) and 20
	/// taller (100 to 120).
	/// </summary>
	private const float defaultWidth = 400f;
	private const float selectedWidth = 450f;
	
	private const float defaultHeight = 100f;
	private const float selectedHeight = 120f;

    public StoreUI storeUI;
    public ToggleGroup buggyGroup;

    public WelrinorShop.Tag tagCategory;

    public Image bground;
    public Image icon;
    public Text text;
    public Sprite unselectedBg;
    public Sprite selectedBg; 

    public Sprite goldIcon;
    public Sprite diamondIcon;
    public Sprite vehicleIcon;
    public Sprite hostIcon;
    public Sprite themeIcon;
    public Sprite manaIcon;

    private LayoutElement layoutElement;
    private Toggle toggle;
    /// <summary>
    /// Last value applied by onValueChanged. It starts false, matching the unselected background
    /// set in Awake, so an initial "off" notification is ignored.
    /// </summary>
    private bool currentValue;

    private void Awake()
    {
        layoutElement = GetComponent<LayoutElement>();
        toggle = GetComponent<Toggle>();
        currentValue = false;
        bground.sprite = unselectedBg;
    }

    private void OnEnable()
    {
        toggle.group = buggyGroup;
        toggle.onValueChanged.AddListener(onValueChanged);
        // Tags without a case in Refresh leave the icon and text as they were.
        Refresh();
    }

    private void OnDisable()
    {
        if(toggle != null && toggle.onValueChanged != null)
        {
            toggle.onValueChanged.RemoveListener(onValueChanged);
        }
    }

 	public void ForceSelect()
    {
        if(toggle != null)
        {
            // Setting isOn raises onValueChanged only when the value actually changes, so forcing
            // an already selected tab does not report the tag again.
            toggle.isOn = true;
            toggle.Select();
        }
    }

    public void onValueChanged(bool value)
    {
    	if(value == currentValue)
    	{
    		WelrinorLog.Dbg(gameObject + " : " + tagCategory + " Ignoring value : " + value);
    		return;
    	}
    
		currentValue = value;
		
        bground.sprite = value ? selectedBg : unselectedBg;
        layoutElement.preferredWidth = value ? selectedWidth : defaultWidth;
        layoutElement.preferredHeight = value ? selectedHeight : defaultHeight;
        
        // Deselection only restyles the tab; the newly selected tab in the group reports its own
        // tag.
        if(value)
        	storeUI.TagChanged(tagCategory);
    }
    
    private void Refresh()
    {
    	switch(tagCategory)
    	{
    		case WelrinorShop.Tag.DIAMOND : 
    			icon.sprite = diamondIcon;
    			text.text = "Diamond";
    			break;
    		case WelrinorShop.Tag.GOLD : 
    			icon.sprite = goldIcon;
    			text.text = "Gold";
    			break;
    		case WelrinorShop.Tag.VEHICLE : 
    			icon.sprite = vehicleIcon;
    			text.text = "Vehicle";
    			break;
    		case WelrinorShop.Tag.HOST : 
    			icon.sprite = hostIcon;
    			text.text = "Host";
    			break;
    		case WelrinorShop.Tag.THEME : 
    			icon.sprite = themeIcon;
    			text.text = "Theme";
    			break;
    		case WelrinorShop.Tag.MANA : 
    			icon.sprite = manaIcon;
    			// The MANA tag is labelled "Fame" as written.
    			text.text = "Fame";
    			break;
    	}
    }
}
