/*
 * Button that offers a rewarded video for either a store refresh or a respawn. Each time it is
 * enabled, and again after a reward, it hides itself unless at least five minutes have passed
 * since the matching last ad reward and a "rewardedVideo" ad is ready. Interact shows the ad. Only
 * a finished view records the reward on the player, invokes invokeAfterReward and rechecks
 * availability; failed or skipped views change nothing.
 */
using System;
using UnityEngine;
using NORTEZA.Helpers;
using UnityEngine.Advertisements;

namespace RogueAdventure
{
	public class ButtonInteractAfterReward : MonoBehaviour
	{
		public UnityEngine.Events.UnityEvent invokeAfterReward;

		public enum RewardType
		{
			StoreRefresh,
			Respawn
		}

		public RewardType type;

		void OnEnable()
		{
			Initialize ();
		}

		void Initialize()
		{
		    switch (type)
		    {
                case RewardType.StoreRefresh:
		        {
                    DateTime l_Date = GameMaster.Instance.Player.LastAdStoreRefresh;
                    // Uses local time; a last reward 3 minutes ago gives 3.0, which hides the
                    // button until it is enabled again.
                    double l_Minutes = (DateTime.Now - l_Date).TotalMinutes;

			        if (l_Minutes >= 5 && Advertisement.IsReady("rewardedVideo"))
			        {
			            return;
			        }

			        gameObject.SetActive(false);
			        break;
		        }
                case RewardType.Respawn:
                {
                    DateTime l_Date = GameMaster.Instance.Player.LastAdRespawn;
			        double l_Minutes = (DateTime.Now - l_Date).TotalMinutes;

			        if (l_Minutes >= 5 && Advertisement.IsReady("rewardedVideo"))
			        {
			        }
			        else
			        {
			            gameObject.SetActive(false);
			        }
			        break;
		        }
		    }
		}

		public void Interact()
		{
			var options = new ShowOptions {resultCallback = HandleRewardedVideoResult};
			Advertisement.Show("rewardedVideo", options);
		}

		private void HandleRewardedVideoResult(ShowResult result)
		{
			switch (result)
			{
				case ShowResult.Failed:
				{
					break;
				}
				case ShowResult.Skipped:
				{
					break;
				}
				case ShowResult.Finished:
				{
					switch (type)
				    {
				        case RewardType.StoreRefresh:
				        {					
					        GameMaster.Instance.Player.CollectAdRefresh ();
							invokeAfterReward.Invoke ();

							// Runs the same availability check again right after the reward is
							// recorded and the event has fired.
							Initialize ();
					        break;
				        }
                        case RewardType.Respawn:
                        {
				            GameMaster.Instance.Player.CollectAdRespawn();
				            invokeAfterReward.Invoke();

				            Initialize();
                            break;
                        }
				    }
				    break;
				}
			}
		}

	}
}
