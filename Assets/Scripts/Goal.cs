/*
 * Latches true once a collider tagged "Player" enters the trigger, and stays true until Reset.
 */
using UnityEngine;

public class Goal : MonoBehaviour
{
    bool isPlayerDetected;
    public void Reset()
    {
        isPlayerDetected = false;
    }
    public bool IsPlayerDetected()
    {
        return isPlayerDetected;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isPlayerDetected = true;
        }
    }
}
