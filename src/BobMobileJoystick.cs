/*
 * On-screen joystick knob that follows drags within a square of MovementRange pixels around its
 * starting position and snaps back on release. Each move turns the knob's offset into axis values
 * from -1 to 1 and writes them to axes 0 and 1 of the Rewired custom controller tagged "touchi".
 * Start must run first, because it records the rest position and looks up the controller.
 */
using UnityEngine;
using UnityEngine.EventSystems; // Required when using Event data.
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Rewired;


public class BobMobileJoystick 
: MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IDragHandler
{
	public int MovementRange = 100;

	private Vector3 m_StartPos;

	private bool m_UseX = true;
	private bool m_UseY = true;

    private CustomController m_Controller;
	
	void Start()
	{
		m_StartPos = transform.position;
        m_Controller = ReInput.players.GetPlayer(0).controllers.GetControllerWithTag<CustomController>("touchi");
    }
	
	public void OnDrag(PointerEventData data)
	{
		Vector3 newPos = Vector3.zero;
		
		if (m_UseX)
		{
			int delta = (int)(data.position.x - m_StartPos.x);
			delta = Mathf.Clamp(delta, - MovementRange, MovementRange);
			newPos.x = delta;
		}
		
		if (m_UseY)
		{
			int delta = (int)(data.position.y - m_StartPos.y);
			delta = Mathf.Clamp( delta, -MovementRange, MovementRange);
			newPos.y = delta;
		}
		transform.position = new Vector3(m_StartPos.x + newPos.x, m_StartPos.y + newPos.y, m_StartPos.z + newPos.z);
    	UpdateVirtualAxes(transform.position);
    }
	
	public void OnPointerUp(PointerEventData data)
	{
		transform.position = m_StartPos;
    	UpdateVirtualAxes(transform.position);
    }
	
	
	public void OnPointerDown(PointerEventData data) { }
	
	void UpdateVirtualAxes(Vector3 value)
	{
            // Knob 50 right and 100 up with range 100: delta is (-50,-100), the flip gives
            // (-50,100), scaling gives (-0.5,1), so axis 0 gets 0.5 and axis 1 gets 1.
            Vector3 delta = m_StartPos - value;
            delta.y = -delta.y;
            delta /= (float) MovementRange;
           
            m_Controller.SetAxisValue(0, -delta.x);
            m_Controller.SetAxisValue(1, delta.y);
    }
}
