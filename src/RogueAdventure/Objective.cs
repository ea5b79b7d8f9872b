/*
 * Base objective that tracks running and completed state and runs the level-complete sequence.
 * StartObjective marks it running and calls the DoStartObjective hook. CompleteObjective marks it
 * done, then tells the GameMaster's player to raise its drop screen chance and complete the level.
 * It also triggers the shuttle's LevelComplete animation, runs the DoCompleteObjective hook,
 * invokes the inspector event and raises the global ObjectiveCompleted event. Subclasses decide
 * when CompleteObjective is called.
 */
using UnityEngine;
using RogueAdventure.UI;
using NORTEZA.Helpers;
using UnityEngine.Events;

namespace RogueAdventure
{
    public class Objective : MonoBehaviour, IObjective
    {
        public Animator shuttleAnimator;
        public GameObject vaccineMachine; 

        public UnityEvent OnObjectiveCompletedEvent;

        private bool m_IsCompleted;
        private bool m_IsRunning; 

        public void StartObjective()
        {
            m_IsRunning = true;
            DoStartObjective();
        }

        public void CompleteObjective()
        {
            m_IsRunning = false;
            m_IsCompleted = true; 
            Singleton<GameMaster>.Instance.Player.IncreaseDropScreenChance(3);
            Singleton<GameMaster>.Instance.Player.CompleteLevel();

            if (shuttleAnimator != null)
                shuttleAnimator.SetTrigger("LevelComplete");
            else
                Debug.LogError("No shuttle animator set on objective");

            DoCompleteObjective();
            if (OnObjectiveCompletedEvent != null)
                OnObjectiveCompletedEvent.Invoke();

            GameEvents.TriggerEvent(GameEvents.Events.ObjectiveCompleted);
        }

        public bool IsRunning()
        {
            return m_IsRunning;
        }

        public bool IsCompleted()
        {
            return m_IsCompleted; 
        }

        protected virtual void DoStartObjective()
        {
            
        }

        protected virtual void DoCompleteObjective()
        {
            
        }
    }
}
