/*
 * Keeps per-language UI strings and sprites plus cycling indices for the language, sound, music
 * and hint settings, and pushes the chosen entries into the menu widgets held by FieldsContainer.
 * Each Inc method is a button handler: it advances its index with wrap-around, swaps the sprite on
 * the object found by tag, and saves the index in PlayerPrefs under that same tag name. IncFlag
 * also rewrites every localized label through FieldsContainer.s_Singleton, while GetLang restores
 * the saved language into a container passed in, so that container's references must already be
 * set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Prototype.NetworkLobby
{
    public class LangBox : MonoBehaviour
    {
        /// <summary>
        /// Setting indices; each selects an entry in the matching sprite array and is saved to
        /// PlayerPrefs when cycled. Only ActiveLang is read back here, in GetLang.
        /// </summary>
        public int ActiveLang = 0;
        public int ActiveSFX = 0;
        public int ActiveMusic = 0;
        public int ActiveMusicMenu = 0;
        public int ActiveHints = 0;
        /// <summary>
        /// Localized strings indexed by ActiveLang; every array needs at least as many entries as
        /// flags, because the language index cycles over flags.Length.
        /// </summary>
        public string[] GetReady;
        public string[] MatchStartIn;
        public string[] KickByServer;
        public string[] Join;
        public string[] Wait;
        public string[] ClientError;
        public string[] Connecting;
        public string[] Ready;
        public string[] ReturnToLobby;
        public string[] MatchEnding;
        public string[] NewGame;
        public string[] FindGame;
        public string[] FindLocalGame;
        public string[] LocalServer;
        public string[] InternetServer;
        public string[] FindIp;
        public string[] FindServer;
        public string[] InputServerIp;
        public string[] InputServerName;
        public string[] ChoseServer;
        public string[] ChooseChar;
        public string[] GamesNotFind;
        public string[] FindingLocalGame;
        public string[] StartNameText;
        public string[] ChangeLangText;
        public string[] MusicOffText;
        public string[] MusicOffTextMenu;
        public string[] SFXoffText;
        public string[] HintOffText;
        public string[] WhoMove;
        public string[] WaitingOther;
        public string[] prepare;
        public string[] controleingame;
        public string[] VersionError;
        public Sprite[] flags;
        public Sprite[] music;
        public Sprite[] musicmenu;
        public Sprite[] sfx;
        public Sprite[] hints;
        public Sprite[] hint;
        public Sprite[] hint2;
        public string[] thanks;
        public string[] aboutgame;
        public string[] please;
        /// <summary>
        /// IncFlag and GetLang take the about and thanks texts from these components' text, indexed
        /// by ActiveLang.
        /// </summary>
        public Text[] thanksT;//обернут в текст
        public Text[] aboutgameT;//обернут в текст

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void IncFlag()
        {
            // Wraps to 0 after the last flag: with three flags the index goes 0, 1, 2, 0.
            if (ActiveLang < flags.Length - 1) ActiveLang++;
            else ActiveLang = 0;
            // Needs a live object tagged flag that has an Image; the hint images and labels below
            // are reached through FieldsContainer.s_Singleton instead.
            GameObject.FindGameObjectWithTag("flag").GetComponent<Image>().sprite = flags[ActiveLang];
            FieldsContainer.s_Singleton.hint1.GetComponent<Image>().sprite = hint[ActiveLang];
            FieldsContainer.s_Singleton.hint2.GetComponent<Image>().sprite = hint2[ActiveLang];
            // Saved under flag so GetLang can restore the language later.
            PlayerPrefs.SetInt("flag", ActiveLang);

            FieldsContainer.s_Singleton.newgame.text = NewGame[ActiveLang];
            FieldsContainer.s_Singleton.findgame.text = FindGame[ActiveLang];
            FieldsContainer.s_Singleton.findlocalgame.text = FindLocalGame[ActiveLang];
            FieldsContainer.s_Singleton.findinglocalgame.text = FindingLocalGame[ActiveLang];
            FieldsContainer.s_Singleton.localgame.text = LocalServer[ActiveLang];
            FieldsContainer.s_Singleton.internernetgame.text = InternetServer[ActiveLang];
            FieldsContainer.s_Singleton.findip.text = FindIp[ActiveLang];
            FieldsContainer.s_Singleton.serverlist.text = FindServer[ActiveLang];
            FieldsContainer.s_Singleton.inputserverip.text = InputServerIp[ActiveLang];
            FieldsContainer.s_Singleton.inputservername.text = InputServerName[ActiveLang];
            FieldsContainer.s_Singleton.inputstarttext.text = StartNameText[ActiveLang];
            FieldsContainer.s_Singleton.gamesnotfind.text = GamesNotFind[ActiveLang];
            FieldsContainer.s_Singleton.choseperson.text = ChooseChar[ActiveLang];
            FieldsContainer.s_Singleton.choseserver.text = ChoseServer[ActiveLang];
            FieldsContainer.s_Singleton.langset.text = ChangeLangText[ActiveLang];
            FieldsContainer.s_Singleton.musicset.text = MusicOffText[ActiveLang];
            FieldsContainer.s_Singleton.musicsetmenu.text = MusicOffTextMenu[ActiveLang];
            FieldsContainer.s_Singleton.sfxset.text = SFXoffText[ActiveLang];
            FieldsContainer.s_Singleton.hintset.text = HintOffText[ActiveLang];
            FieldsContainer.s_Singleton.prepare.text = prepare[ActiveLang];
            FieldsContainer.s_Singleton.controleingame.text = controleingame[ActiveLang];
            FieldsContainer.s_Singleton.aboutgame.text = aboutgameT[ActiveLang].text;
            FieldsContainer.s_Singleton.please.text = please[ActiveLang];
            FieldsContainer.s_Singleton.thanks.text = thanksT[ActiveLang].text;
        }
        /// <summary>
        /// Same wrap-around as IncFlag, over the sfx sprites; the saved value is the sprite index,
        /// so two sprites alternate 0 and 1.
        /// </summary>
        public void IncSFX()
        {
            if (ActiveSFX < sfx.Length-1) ActiveSFX++;
            else ActiveSFX = 0;
            GameObject.FindGameObjectWithTag("sfx_vol").GetComponent<Image>().sprite = sfx[ActiveSFX];
            // Keys match the tag names, e.g. sfx_vol; this class reads back only the flag key.
            PlayerPrefs.SetInt("sfx_vol", ActiveSFX);
        }
        public void IncHint()
        {
            if (ActiveHints < hints.Length - 1) ActiveHints++;
            else ActiveHints = 0;
            GameObject.FindGameObjectWithTag("hints").GetComponent<Image>().sprite = hints[ActiveHints];
            PlayerPrefs.SetInt("hints", ActiveHints);
        }
        public void IncMusic()
        {
            if (ActiveMusic < music.Length - 1) ActiveMusic++;
            else ActiveMusic = 0;
            GameObject.FindGameObjectWithTag("music_vol").GetComponent<Image>().sprite = music[ActiveMusic];
            PlayerPrefs.SetInt("music_vol", ActiveMusic);
        }
        public void IncMusicMenu( )
        {
            if (ActiveMusicMenu < musicmenu.Length - 1) ActiveMusicMenu++;
            else ActiveMusicMenu = 0;
            GameObject.FindGameObjectWithTag("music_vol_menu").GetComponent<Image>().sprite = musicmenu[ActiveMusicMenu];
            PlayerPrefs.SetInt("music_vol_menu", ActiveMusicMenu);
            // Index 1 starts the main camera's AudioSource when it is not already playing; the
            // main camera must carry an AudioSource.
            if (ActiveMusicMenu == 1 && !Camera.main.GetComponent<AudioSource>().isPlaying)
            {
                Camera.main.GetComponent<AudioSource>().Play();
            }
            else
            {
                Camera.main.GetComponent<AudioSource>().Stop();
            }
        }

        /// <summary>
        /// Restores the saved language into the given container without saving anything; GetInt
        /// yields 0 when flag was never stored, so the first launch shows language 0. Unlike
        /// IncFlag, it sets startflag and leaves the tagged flag object alone.
        /// </summary>
        public void GetLang(FieldsContainer f)
        {
            ActiveLang = PlayerPrefs.GetInt("flag");
            f.newgame.text = NewGame[ActiveLang];
            f.findgame.text = FindGame[ActiveLang];
            f.findlocalgame.text = FindLocalGame[ActiveLang];
            f.localgame.text = LocalServer[ActiveLang];
            f.internernetgame.text = InternetServer[ActiveLang];
            f.findip.text = FindIp[ActiveLang];
            f.serverlist.text = FindServer[ActiveLang];
            f.inputserverip.text = InputServerIp[ActiveLang];
            f.inputservername.text = InputServerName[ActiveLang];
            f.inputstarttext.text = StartNameText[ActiveLang];
            f.gamesnotfind.text = GamesNotFind[ActiveLang];
            f.choseperson.text = ChooseChar[ActiveLang];
            f.choseserver.text = ChoseServer[ActiveLang];
            f.findinglocalgame.text = FindingLocalGame[ActiveLang];
            f.langset.text = ChangeLangText[ActiveLang];
            f.musicset.text = MusicOffText[ActiveLang];
            f.sfxset.text = SFXoffText[ActiveLang];
            f.hintset.text = HintOffText[ActiveLang];
            f.musicsetmenu.text = MusicOffTextMenu[ActiveLang];
            // The hint pictures are per-language sprites too, so they change with the language.
            f.hint1.GetComponent<Image>().sprite = hint[ActiveLang];
            f.hint2.GetComponent<Image>().sprite = hint2[ActiveLang];
            f.thanks.text = thanksT[ActiveLang].text;
            f.aboutgame.text = aboutgameT[ActiveLang].text;
            f.please.text = please[ActiveLang];
            f.prepare.text = prepare[ActiveLang];
            f.controleingame.text = controleingame[ActiveLang];
            f.startflag.sprite = flags[ActiveLang];
        }
    }
}
