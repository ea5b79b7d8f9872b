/*
 * Serializable group of predication settings, each field bounded by a Min or Range inspector
 * attribute.
 */
using System;
using UnityEngine;

namespace Smaa
{
    [Serializable]
    public class PredicationPreset{
        [Min(0.0001f)] public float Threshold = 0.01f;
        [Range(1.0f, 5.0f)] public float Scale = 2.0f;
        [Range(0.0f, 1.0f)] public float Strength = 0.4f;
    }
}
