/*
 * Ammo pickup that pops out with a random upward impulse, becomes collectable after a delay, and
 * collects itself once the current player is within 3 units. Collecting can fly a UI icon from the
 * pickup's viewport position to the HUD recharge tracker, then shrink it away and add one to the
 * session's PowerCapacity. It also spawns a normal or silent world effect and destroys the pickup.
 */
using UnityEngine;
using NORTEZA.Helpers;
using NORTEZA;
using System;
using RogueAdventure.UI;

namespace RogueAdventure.Objects
{
	public class BulletDrop : MonoBehaviour, ICollectable 
	{
		public GameObject collectedEffect;
		public GameObject collectedSilentEffect;
		public float collectedEffectDestroyTime;
		public float timeBeforeCollectable;

		public float forceMin;
		public float forceMax;
		public float randomRange;

        public GameObject bulletUIEffect;

		private bool m_IsCollectable;
		private Rigidbody m_Rigidbody;

		void Awake()
		{
			m_Rigidbody = GetComponent<Rigidbody> ();
		}
		
		void Start()
		{
			float l_X = UnityEngine.Random.Range(-randomRange, randomRange);
			float l_Z = UnityEngine.Random.Range(-randomRange, randomRange);
			// The direction is (l_X, 1, l_Z) relative to the pickup, so each drop flies up with a
			// random horizontal spread; for example, randomRange 0.5 keeps each horizontal part
			// between -0.5 and 0.5 before it is scaled by a force between forceMin and forceMax.
			m_Rigidbody.AddForce(((new Vector3(transform.position.x + l_X, transform.position.y + 1, transform.position.z + l_Z)) - transform.position) * UnityEngine.Random.Range(forceMin, forceMax), ForceMode.Impulse);

			Invoke ("SetCollectable", timeBeforeCollectable);
		}

		void Update ()
		{
			if (!IsCollectable ()) {
				return;
			}

			if (Singleton<GameMaster>.Instance != null && Singleton<GameMaster>.Instance.CurrentPlayer != null) {
				// Distance in world units, checked every frame once the pickup is collectable.
				if ((Singleton<GameMaster>.Instance.CurrentPlayer.transform.position - transform.position).magnitude <= 3) {
					Collect ();
				}
			}
		}

		void SetCollectable()
		{
			m_IsCollectable = true;
		}

		public void Collect(bool silently = false)
		{
			// Calls made before the delay ends do nothing, including calls from outside through
			// ICollectable.
			if (!m_IsCollectable) {
				return;
			}

		    if (bulletUIEffect != null)
            {
                Vector2 l_Position = UnityEngine.Camera.main.WorldToViewportPoint(transform.position);

                GameObject l_Effect = Instantiate(bulletUIEffect);
		        l_Effect.transform.SetParent(Singleton<UIHUDCanvas>.Instance.rtEffects);
		        l_Effect.transform.localScale = Vector3.one;
		        var uiEffectRect = l_Effect.transform as RectTransform;
		        uiEffectRect.anchorMin = l_Position;
                uiEffectRect.anchorMax = l_Position;
		        // PowerCapacity rises only after both the move and the shrink animations finish,
		        // not at pickup time, and only when bulletUIEffect is set.
		        Singleton<UIAnimationHelper>.Instance.AnimateUIElementViewportPoint(uiEffectRect, l_Position, UnityEngine.Camera.main.ScreenToViewportPoint(Singleton<UIHUDCanvas>.Instance.rtRechargeEffectTracker.position), 1f, () =>
		        {
		            Singleton<UIAnimationHelper>.Instance.AnimateUIElementScale(uiEffectRect, Vector2.one * 1.4f, Vector2.zero, 0.15f, () =>
		            {
		                Singleton<GameMaster>.Instance.CurrentSessionAttributes.PowerCapacity += 1;
		                Destroy(uiEffectRect.gameObject);
		                    
		            });
		            
		        }, false);
                
            }


		    if (!silently)
		    {
		        if (collectedEffect != null)
		        {
		            GameObject l_Effect = Instantiate(collectedEffect, transform.position, Quaternion.identity);
		            Destroy(l_Effect, collectedEffectDestroyTime);
		        }
                
		    }
		    else
		    {
                if (collectedSilentEffect != null)
                {
                    GameObject l_Effect = Instantiate(collectedSilentEffect, transform.position, Quaternion.identity);
                    Destroy(l_Effect, collectedEffectDestroyTime);
                }
            }
		    
            Destroy(gameObject);
        }

		public bool IsCollectable()
		{
			return m_IsCollectable;
		}
	}
}
