using UnityEngine;

/// <summary>
/// Sits on the AudioScripts object and hands each game sound's event to the Fabric audio
/// middleware.
/// </summary>
public class FabricCommunicatorAudio : MonoBehaviour
{
    public void PlayAudioSpawnSeedFromGround()
    {
        Fabric.EventManager.Instance.PostEvent("Audio/SpawnSeedFromGround");
    }

    public void PlayAudioGrass()
    {
        Fabric.EventManager.Instance.PostEvent("Audio/Grass");
    }

    public void PlayAudioWheat()
    {
        Fabric.EventManager.Instance.PostEvent("Audio/Wheat");
    }

    public void PlayAudioButtercup()
    {
        Fabric.EventManager.Instance.PostEvent("Audio/Buttercup");
    }

    public void PlayAudioRock()
    {
        Fabric.EventManager.Instance.PostEvent("Audio/Rock");
    }
}
