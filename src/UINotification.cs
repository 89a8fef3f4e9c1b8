/*
 * Shows a text bubble at a world position. Start fetches the pivot and text from BindContainer and
 * hides the pivot, and later calls move, fill and show or hide it.
 */
using TMPro;
using UnityEngine;

public class UINotification : MonoBehaviour
{
    private GameObject _pivot;
    private TextMeshProUGUI _text;
    
    void Start()
    {
        _pivot = SingletonBehaviour<BindContainer>.instance.GetCache("UINotificationPivot");
        // This looks up 'NotificationTextTextMeshProUGUI', so the object bound as NotificationText
        // must carry a TextMeshProUGUI.
        _text = SingletonBehaviour<BindContainer>.instance.GetCache<TextMeshProUGUI>("NotificationText");
        _pivot.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetNotification(string message, Vector3 targetPos)
    {
        _pivot.SetActive(true);
        _pivot.transform.position = targetPos;
        _text.text = message;
    }

    public void RemoveNotification()
    {
        _pivot.SetActive(false);
    }
}
