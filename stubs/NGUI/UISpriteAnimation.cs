// Stand-in for the NGUI toolkit written from the game's callers: a sprite animation that plays its frames once.
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    const int Frames = 8;
    const float FramesPerSecond = 30f;
    float mElapsed = -1f;

    public bool isPlaying
    {
        get { return mElapsed >= 0f; }
    }

    public void Play()
    {
        mElapsed = 0f;
    }

    void Update()
    {
        if (mElapsed < 0f) return;
        mElapsed += Time.deltaTime;
        if (mElapsed >= Frames / FramesPerSecond) mElapsed = -1f;
    }
}
