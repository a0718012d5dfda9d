// Stand-in for NGUI's UIToggledObjects: shows its 'activate' objects while the toggle on its object is on.
using System.Collections.Generic;
using UnityEngine;

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();

    void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null) EventDelegate.Add(toggle.onChange, Toggle);
    }

    void Toggle()
    {
        if (!enabled) return;
        bool on = UIToggle.current.value;
        foreach (GameObject go in activate) if (go != null) go.SetActive(on);
    }
}
