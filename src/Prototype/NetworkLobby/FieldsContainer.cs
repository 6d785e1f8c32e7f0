using UnityEngine;
using UnityEngine.UI;

namespace Prototype.NetworkLobby
{
    /// <summary>
    /// Holds the menu's localized labels and hint images. LangBox writes them in the active language;
    /// at load the saved language is applied.
    /// </summary>
    public class FieldsContainer : MonoBehaviour
    {
        static public FieldsContainer s_Singleton;

        public LangBox langBox;
        public Text newgame;
        public Text findgame;
        public Text findlocalgame;
        public Text findinglocalgame;
        public Text localgame;
        public Text internernetgame;
        public Text findip;
        public Text serverlist;
        public Text inputserverip;
        public Text inputservername;
        public Text inputstarttext;
        public Text gamesnotfind;
        public Text choseperson;
        public Text choseserver;
        public Text langset;
        public Text musicset;
        public Text musicsetmenu;
        public Text sfxset;
        public Text hintset;
        public Text prepare;
        public Text controleingame;
        public Text aboutgame;
        public Text please;
        public Text thanks;
        public GameObject hint1;
        public GameObject hint2;
        public Image startflag;

        void Awake()
        {
            s_Singleton = this;
        }

        void Start()
        {
            langBox.GetLang(this);
        }
    }
}
