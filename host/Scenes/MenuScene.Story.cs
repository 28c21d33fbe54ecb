// The menu scene's story part: the story's location selection (SP_LocationSelectionScreen) with the
// episode's billboard, the four chapter billboards TRACK 1 … TRACK 4 in the carousel at the bottom of the
// screen (the part of the screen where the screen lets a drag move it; chapters above the saved
// CurrentChapter show locked), the arrows, BACK, and the menu's fighters that it puts back in place.
using UnityEngine;

namespace Host
{
	public static partial class MenuScene
	{
		static partial void BuildStory(MainMenuScreenSwitcher switcher)
		{
			SinglePlayerLocationSelection screen = Screen<SinglePlayerLocationSelection>("SP_LocationSelectionScreen", UIHelper.ScreenList.SP_LocationSelection);
			switcher.SP_LevelSelection = screen.gameObject;
			screen.m_UICamera = UICam.gameObject;
			// BACK slides 23 in when the screen opens.
			Button(screen, "BACK", null, 23);
			screen.m_LeftArrow = Kit.Quad("LeftArrow", screen.transform);
			screen.m_LeftArrow.transform.position = new Vector3(-16, -7.5f, 0);
			screen.m_RightArrow = Kit.Quad("RightArrow", screen.transform);
			screen.m_RightArrow.transform.position = new Vector3(16, -7.5f, 0);

			GameObject billboards = Kit.Obj("SP_LocationBillBoards", null, false);
			Kit.Add<MeshRenderer>(billboards).material = new Material();
			screen.m_LocationBillBoards = billboards;
			screen.Location_obj = new[] { billboards.transform };

			// The centred chapter sits in the middle, the others 10 apart.
			Transform tracks = Kit.Obj("Tracks", screen.transform).transform;
			tracks.position = new Vector3(0, -7.5f, 0);
			screen.minXPos = 0;
			screen.maxXPos = 30;
			screen.obj = new Transform[4];
			for (int i = 0; i < screen.obj.Length; i++)
			{
				Button track = Kit.Button(tracks, "TRACK " + (i + 1));
				track.transform.localPosition = Vector3.zero;
				track.GetComponent<BoxCollider>().size = new Vector3(1, 1, 0.2f);
				screen.obj[i] = track.transform;
			}

			Transform select = Screens.Find("CharacterSelectionScreen");
			CharacterSelection fighters = select != null ? select.GetComponent<CharacterSelection>() : null;
			screen.m_CurrentChar = fighters != null && fighters.m_Ixvoria != null
				? new[] { fighters.m_Ixvoria.transform, fighters.m_Kaya.transform, fighters.m_FrogMan.transform, fighters.m_Kaal.transform }
				: new Transform[0];
		}
	}
}
