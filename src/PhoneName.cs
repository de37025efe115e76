/*
 * Only stores a card name set in the Inspector. Start and Update do nothing.
 */
using UnityEngine;

public class PhoneName : MonoBehaviour
{

    public string cardName;
    void Start()
    {

    }

    void Update()
    {

    }
}
