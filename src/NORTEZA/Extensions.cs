/*
 * Extension methods shared by the game's scripts: shuffling and random picks from lists and
 * arrays, instantiating a prefab under a parent, converting a 0..100 volume to mixer decibels,
 * calling back when a triggered animation has played, and playing a random clip from an
 * instance of an audio source prefab that removes itself afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace NORTEZA
{
    public static class Extensions
    {
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                T item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        public static T PickRandom<T>(this IList<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        public static T PopRandom<T>(this List<T> list)
        {
            int index = Random.Range(0, list.Count);
            T item = list[index];
            list.RemoveAt(index);
            return item;
        }

        public static T GetRandom<T>(this T[] array)
        {
            return array[Random.Range(0, array.Length)];
        }

        // The instance takes the prefab's local position, rotation and scale under parent.
        public static GameObject InstantiateToParent(this GameObject prefab, Transform parent)
        {
            GameObject instance = Object.Instantiate(prefab);
            instance.transform.SetParent(parent);
            instance.transform.localPosition = prefab.transform.localPosition;
            instance.transform.localRotation = prefab.transform.localRotation;
            instance.transform.localScale = prefab.transform.localScale;
            return instance;
        }

        // 100 gives 0 dB, 50 about -6 dB, and 0 the mixer's floor of -80 dB.
        public static float ConvertToDecibel(this float volume)
        {
            if (volume <= 0f)
            {
                return -80f;
            }

            return Math.Max(-80f, 20f * (float)Math.Log10(volume / 100f));
        }

        public static void SetTriggerCallback(this Animator animator, MonoBehaviour owner, string trigger, Action done)
        {
            animator.SetTrigger(trigger);
            owner.StartCoroutine(WaitForAnimation(animator, done));
        }

        private static IEnumerator WaitForAnimation(Animator animator, Action done)
        {
            // The triggered state starts on the next frame.
            yield return null;

            while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f)
            {
                yield return null;
            }

            if (done != null)
            {
                done();
            }
        }

        public static void PlayAudio(this AudioClip[] clips, GameObject audioSourcePrefab, Transform at)
        {
            if (clips == null || clips.Length == 0 || audioSourcePrefab == null)
            {
                return;
            }

            AudioClip clip = clips.GetRandom();
            GameObject instance = Object.Instantiate(audioSourcePrefab, at.position, Quaternion.identity);
            AudioSource source = instance.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Object.Destroy(instance, clip.length);
        }
    }
}
