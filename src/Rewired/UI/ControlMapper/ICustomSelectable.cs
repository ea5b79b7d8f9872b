using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Rewired.UI.ControlMapper {
    /// <summary>
    /// An interface for Selectable derivatives that allows custom values
    /// unsupported by the Unity UI default for transition effects to be set.
    /// Use for theissing values in Control Mapper.
    /// </summary>
    public interface ICustomSelectable : ICancelHandler {

        /// <summary>
        /// The sprite used on disabled elements.
        /// </summary>
        Sprite disabledHighlightedSprite { get; set; }

        /// <summary>
        /// The color used on disabled elements.
        /// </summary>
        Color disabledHighlightedColor { get; set; }

        /// <summary>
        /// The animation trigger used for the disabled elements.
        /// </summary>
        string disabledHighlightedTrigger { get; set; }

        /// <summary>
        /// Should navigation be automatically handled upward?
        /// </summary>
        bool autoNavUp { get; set; }
        /// <summary>
        /// Should navigation be automatically handled downward?
        /// </summary>
        bool autoNavDown { get; set; }
        /// <summary>
        /// Should navigation be automatically handled to the left?
        /// </summary>
        bool autoNavLeft { get; set; }
        /// <summary>
        /// Should navigation be automatically handled to the right?
        /// </summary>
        bool autoNavRight { get; set; }

        /// <summary>
        /// Unity Event called on cancel button press.
        /// </summary>
        event UnityAction CancelEvent;
    }
}
