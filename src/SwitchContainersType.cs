using UnityEngine;
// The direction of GUI_Control.SwitchContainers: 1 pushes the container on menuIndexSequence.
[System.Serializable]
public enum SwitchContainersType{ Change = 1 };
