using UnityEngine;

public class InputScreen : MonoBehaviour
{
#if UNITY_IPHONE || UNITY_ANDROID
    public string labelText;
#endif
}
