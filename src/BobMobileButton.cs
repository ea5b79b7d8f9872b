/*
 * Forwards UI press and release calls to the Rewired custom controller tagged "touchi", setting
 * the named button action true on down and false on up.
 */
using UnityEngine;
using UnityEngine.EventSystems; // Required when using Event data.
using Rewired;

public class BobMobileButton
: MonoBehaviour
{
	[SerializeField] public string buttonAction;
    private CustomController m_Controller;
	
	void Start()
	{
        m_Controller = ReInput.players.GetPlayer(0).controllers.GetControllerWithTag<CustomController>("touchi");
    }
	public void SetDownState()
	{
        m_Controller.SetButtonValue(buttonAction, true);
    }
	public void SetUpState()
	{
        m_Controller.SetButtonValue(buttonAction, false);
	}
}
