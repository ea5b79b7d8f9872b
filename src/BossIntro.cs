/*
 * Runs the boss entrance as a chain of Invoke delays. After delayBeforeStart the camera shakes and
 * the hidden mesh and animator switch on. After delayForFocus the boss animation drops to 5% speed
 * while the info canvas shows and the camera plays BossIntro. After delayFromFocus the canvas
 * hides, the speed returns to 1 and the boss begins.
 */
using UnityEngine;
using RogueAdventure.Enemies;
using RogueAdventure.Camera;

public class BossIntro : MonoBehaviour 
{
	public Animator cameraAnim;
	public GameObject bossMesh;
	public float delayBeforeStart;
	public float delayForFocus;
	public float delayFromFocus;

	public NutBoss boss;
	public GameObject bossInfoCanvas;

	private Animator m_BossAnim;
	private CameraShake m_CameraShake;

	void Awake()
	{
		m_BossAnim = GetComponent<Animator> ();
		bossMesh.SetActive (false);
		m_BossAnim.enabled = false;
		m_CameraShake = GameObject.FindObjectOfType<CameraShake>();
	}

	void Start()
	{
		Invoke ("Emerge", delayBeforeStart);
	}

	public void Emerge()
	{
		m_CameraShake.Shake (0.5f, 0.15f);
		m_BossAnim.enabled = true;
		bossMesh.SetActive (true);

		Invoke ("FocusOnBoss", delayForFocus);
	}

	public void FocusOnBoss()
	{
		m_BossAnim.speed = 0.05f;
		bossInfoCanvas.gameObject.SetActive (true);
		cameraAnim.SetTrigger ("BossIntro");

		Invoke ("ContinueIntroAnimation", delayFromFocus);
	}

	void ContinueIntroAnimation()
	{
		bossInfoCanvas.gameObject.SetActive (false);
		m_BossAnim.speed = 1;
		boss.Begin ();
	}
}
