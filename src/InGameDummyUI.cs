// Stand-in for the game's InGameDummyUI (its source is absent); its only caller, ScoreCard, holds an unused field of this type.
using UnityEngine;

public class InGameDummyUI : MonoBehaviour
{
}
