/*
 * Declares two empty MonoBehaviour components, a sender and a receiver.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace NetworkPlayerControl
{
    public class NetworkPlayerSender : MonoBehaviour
    {
    }

    public class NetworkPlayerReciever : MonoBehaviour
    {

    }
}
