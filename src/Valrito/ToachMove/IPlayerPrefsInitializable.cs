namespace Valrito.ToachMove
{
    using UnityEngine;

    /// <summary>
    /// This interface is used to provide a way to store values on to PlayerPrefs.
    /// </summary>
    public interface IPlayerPrefsInitializable
    {
        /// <summary>
        /// Initialize player prefs.
        /// </summary>
        void InitValue();
    }
}
