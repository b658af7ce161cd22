using UnityEngine;

/// <summary>
/// On the MainCamera: shows the end-of-level dialogs.
/// </summary>
public class GameDialogs : MonoBehaviour
{
    public GameObject failedDialog;
    public GameObject successDialog;

    public void Dia_Failed()
    {
        failedDialog.SetActive(true);
    }

    public void Dia_Success()
    {
        successDialog.SetActive(true);
    }
}
