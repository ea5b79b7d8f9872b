/*
 * Option enumerations for image effects: bloom tweak level, HDR handling, blend and lens flare
 * styles, and antialiasing modes. Explicit numbers keep each member's integer value fixed even if
 * members are reordered.
 */
using System.Runtime.CompilerServices;
using Rewired.UI.ControlMapper;
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
    public enum TweakMode34 {
        Basic,
        Complex
    }

    public enum HDRBloomMode {
        Auto,
        On,
        Off
    }

    public enum BloomScreenBlendMode {
        Screen = 0,
        Add = 1
    }

    public enum LensflareStyle34 {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2
    }

    public enum AAMode {
        FXAA2 = 0,
        FXAA3Console = 1,
        FXAA1PresetA = 2,
        FXAA1PresetB = 3,
        NFAA = 4,
        SSAA = 5,
        DLAA = 6
    }
}
