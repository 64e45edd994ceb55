using UnityEngine;

/// <summary>
/// Full-screen fade; alpha runs from 0 (clear) to 1 (black).
/// </summary>
public class Fading : MonoBehaviour
{
    public float fadeTime = 0.5f;
    public float alpha = 0;
    int fadeDir = -1;

    void Update()
    {
        // Covers the whole range in fadeTime seconds, e.g. 0 to 1 in 0.5 s.
        alpha = Mathf.Clamp01(alpha + fadeDir * Time.deltaTime / fadeTime);
    }

    /// <summary>
    /// 1 fades toward black and -1 toward clear; returns how many seconds the fade takes.
    /// </summary>
    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return fadeTime;
    }
}
