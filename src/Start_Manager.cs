/*
 * Drives a pre-game dressing screen where a paged grid of 12 cells lets the player pick a face, a
 * top and a bottom. Each pick swaps a texture on a skinned model and recomputes three stats, which
 * are shown as totals. The per-slot unlock and star values (I), two resource counters (R), the
 * chosen slot per category (sel) and the stat totals (S_TOT) are public statics, so they outlive
 * this component and are shared with any code that reads them. The private handlers have no caller
 * in this class and are reached by name, for example through Unity messages; the grid handlers
 * change sel, index or page and then call Look, which redraws everything and recomputes the stats
 * through State. Clicking a locked top or bottom slot opens a purchase panel priced from the slot
 * number, a music panel forwards track choices to a spawned music object by message, and Go leaves
 * for the next scene.
 */
using UnityEngine;

public class Start_Manager : MonoBehaviour
{

    public GameObject character;
    public UILabel LB_Name;
    /// <summary>
    /// The three renderers whose material main texture Look swaps: the face one from TEX_1[sel[0]],
    /// the top and bottom ones from TEX_2[sel[1]] and TEX_2[sel[2]].
    /// </summary>
    public GameObject model_Face;
    public GameObject model_Up;
    public GameObject model_Lw;
    /// <summary>
    /// Per-part stats: row 0 comes from the top slot sel[1] and row 1 from the bottom slot sel[2],
    /// with three stats each. State rebuilds both rows on every call and sums the columns.
    /// </summary>
    private int[,] S = new int[2, 3];

    /// <summary>
    /// Grid page shown, 0-based; cell i on page p is slot i + p * 12, so page 2 covers slots 24 to
    /// 35.
    /// </summary>
    private int page;
    private int index;

    /// <summary>
    /// Labels for the two R counters, refreshed at the end of each Look.
    /// </summary>
    public UILabel[] LB_R = new UILabel[2];
    /// <summary>
    /// Labels for the three summed stats, written by State.
    /// </summary>
    public UILabel[] LB_S = new UILabel[3];

    /// <summary>
    /// Per-category, per-slot state, with row = category and column = slot (0 to 49). 0 means
    /// locked, and 99 is skipped by selection and drawn faded with no number or star. Any other
    /// value is a star level: it names the Star_ sprite, and that value minus one is added to each
    /// stat by State.
    /// </summary>
    public static int[,] I = new int[3, 50];
    public UILabel[] LB_I = new UILabel[12];
    public GameObject[] LB_Star = new GameObject[12];
    public GameObject[] SP_I = new GameObject[12];

    /// <summary>
    /// Two resource counters shown in LB_R; card_A subtracts the unlock price from them.
    /// </summary>
    public static int[] R = new int[2];
    /// <summary>
    /// Column sums of S, set by every State call.
    /// </summary>
    public static int[] S_TOT = new int[3];
    /// <summary>
    /// Textures indexed by slot: TEX_1 by the face slot, and TEX_2 by top and bottom slots alike,
    /// so both parts share one table.
    /// </summary>
    public Texture[] TEX_1 = new Texture[50];
    public Texture[] TEX_2 = new Texture[50];
    /// <summary>
    /// Tab backgrounds; entry i is tinted green when index == i and white otherwise.
    /// </summary>
    public GameObject[] index_Sel = new GameObject[3];
    /// <summary>
    /// Per-cell selection marker. At most one is active: the one for the current category's chosen
    /// slot, when that slot is on the shown page.
    /// </summary>
    public GameObject[] can_Sel = new GameObject[12];
    public GameObject[] can_Lock = new GameObject[12];
    public static int[] sel = new int[4];

    public static int bestScore;

    /// <summary>
    /// One music button and one CD sprite per track; Start fills entries 0 to 20 from BGM_I.
    /// </summary>
    public GameObject[] CD_BT = new GameObject[22];
    public GameObject[] CD_Val = new GameObject[22];
    /// <summary>
    /// Per-track values; each names its track's CD_ sprite, and 8 is the value that enables the
    /// track's button.
    /// </summary>
    public static int[] BGM_I = new int[31];
    /// <summary>
    /// Cell (0 to 11) last clicked; together with page it gives the slot that cardLook prices and
    /// card_A unlocks.
    /// </summary>
    private int selTemp;
    /// <summary>
    /// Purchase panel, opened by cardLook for locked top or bottom slots and closed by card_A or
    /// card_C.
    /// </summary>
    public GameObject cardPan;
    /// <summary>
    /// Labels on the purchase panel for the two prices and the two counters, all set by cardLook.
    /// </summary>
    public UILabel cardNeed1;
    public UILabel cardNeed2;
    public UILabel cardOwn1;
    public UILabel cardOwn2;
    public GameObject cardImg;
    /// <summary>
    /// Prices computed by cardLook for the clicked slot and checked by card_A against R[0] and
    /// R[1].
    /// </summary>
    private int need1;
    private int need2;

    public GameObject BGM_Pan;
    /// <summary>
    /// Music list toggled by BGM_Open and BGM_Close.
    /// </summary>
    public GameObject BGM_Can;
    /// <summary>
    /// Track number set by each BGM_n handler just before it sends playCD.
    /// </summary>
    public static int BGM_Play_Val;
    /// <summary>
    /// Music category 0 to 2, chosen by BGM_Ca1 to BGM_Ca3. Being static, it keeps its value across
    /// scene loads, and Start redraws its highlight from it.
    /// </summary>
    public static int BGM_Category;
    /// <summary>
    /// Three category tabs tinted by BGM_Ca1 to BGM_Ca3.
    /// </summary>
    public GameObject BGM_Can1;
    public GameObject BGM_Can2;
    public GameObject BGM_Can3;
    public GameObject help_Pan;

    /// <summary>
    /// Object found by name in Start and sent hide by Go.
    /// </summary>
    public GameObject addMop;

    private void Start()
    {
        // Looked up by name each time the scene starts; GameObject.Find returns null if no active
        // object has that name.
        addMop = GameObject.Find("admob");
        // Spawns the music panel only when no object tagged BGM_PAN is present, so entering this
        // scene with one already there does not create a second.
        if (GameObject.FindWithTag("BGM_PAN") == null)
        {
            Instantiate(BGM_Pan, new Vector3(0, 0, 0), Quaternion.identity);
        }
        // These values are overwritten by the State call below, which resets S to its 5/5/4 base.
        for (int i = 0; i < 2; i++)
        {

            S[i, 0] = 5;

            S[i, 1] = 5;

            S[i, 2] = 5;
        }

        // Entry 3 of sel is not read in this class; it is only zeroed on each start.
        sel[3] = 0;
        State();

        // The first draw uses page and index at their default 0, so the face tab and page 0 are
        // shown.
        Look();

        // Walks tracks 0 to 20, one per handler from BGM_0 to BGM_20; the arrays hold 22 entries,
        // and the last is not touched.
        for (int i = 0; i < 21; i++)
        {
            // "d0" prints the integer with no padding, so a value of 8 gives sprite CD_8.
            CD_Val[i].GetComponent<UISlicedSprite>().spriteName = "CD_" + BGM_I[i].ToString("d0");

            // Only value 8 turns the button yellow and enables its UIButtonMessage; other values
            // keep the button as the scene set it.
            if (BGM_I[i] == 8)
            {
                CD_BT[i].GetComponent<UISlicedSprite>().color = Color.yellow;
                CD_BT[i].GetComponent<UIButtonMessage>().enabled = true;
            }
        }

        // Restores the green highlight for the music category kept in the static field.
        if (BGM_Category == 0)
        {
            BGM_Ca1();
        }

        if (BGM_Category == 1)
        {
            BGM_Ca2();
        }

        if (BGM_Category == 2)
        {
            BGM_Ca3();
        }
    }

    private void Update()
    {
        // Fire3 ends the process at once through Process.Kill, so no save message is sent first.
        if (Input.GetButtonDown("Fire3"))
        {
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }
    }

    private void Look()
    {
        State();
        // The sel values index the texture tables directly, so each must stay below the length of
        // TEX_1 or TEX_2.
        model_Face.GetComponent<SkinnedMeshRenderer>().material.mainTexture = TEX_1[sel[0]];
        model_Up.GetComponent<SkinnedMeshRenderer>().material.mainTexture = TEX_2[sel[1]];
        model_Lw.GetComponent<SkinnedMeshRenderer>().material.mainTexture = TEX_2[sel[2]];
        // Each pass first clears the label, star and lock, so marks from the previous page or tab
        // do not remain.
        for (int i = 0; i < 12; i++)
        {
            LB_I[i].text = string.Empty;
            LB_Star[i].GetComponent<UISlicedSprite>().spriteName = "Star_0";
            can_Lock[i].gameObject.SetActive(false);
            // The sprite name is the category prefix plus the slot number; for example, index 1,
            // page 2, cell 3 gives Up_27.
            if (index == 0)
            {
                SP_I[i].GetComponent<UISlicedSprite>().spriteName = "Face_" + (i + page * 12).ToString("d0");
            }
            if (index == 1)
            {
                SP_I[i].GetComponent<UISlicedSprite>().spriteName = "Up_" + (i + page * 12).ToString("d0");
            }
            if (index == 2)
            {
                SP_I[i].GetComponent<UISlicedSprite>().spriteName = "Low_" + (i + page * 12).ToString("d0");
            }
            // Alpha is set in layers: a faded 0.2 base, then 0 for cells that must stay hidden,
            // then 1 further down for slots with a star value.
            if (index == 0)
            {
                SP_I[i].GetComponent<UISlicedSprite>().alpha = 0.2f;
            }

            // Only cells 0 to 5 of any face page can show.
            if (index == 0 && i >= 6)
            {
                SP_I[i].GetComponent<UISlicedSprite>().alpha = 0f;
            }
            // Top and bottom slots below 32 start faded at 0.2.
            if (index == 1 && i + page * 12 < 32)
            {
                SP_I[i].GetComponent<UISlicedSprite>().alpha = 0.2f;
            }
            if (index == 2 && i + page * 12 < 32)
            {
                SP_I[i].GetComponent<UISlicedSprite>().alpha = 0.2f;
            }
            // Top and bottom cells at slot 32 or above are hidden.
            if ((index == 1 || index == 2) && i + page * 12 >= 32)
            {
                SP_I[i].GetComponent<UISlicedSprite>().alpha = 0f;
            }

            if (I[index, i + page * 12] == 0)
            {
                if ((index == 1 && i + page * 12 < 32) || (index == 2 && i + page * 12 < 32))
                {
                    can_Lock[i].gameObject.SetActive(true);
                }
            }
            else
            {
                // A 99 slot falls through both branches, so it stays faded with no lock, number or
                // star.
                if (I[index, i + page * 12] != 99)
                {
                    // Any other value brightens the cell fully.
                    if (index == 0)
                    {
                        SP_I[i].GetComponent<UISlicedSprite>().alpha = 1f;
                    }
                    if (index == 1)
                    {
                        SP_I[i].GetComponent<UISlicedSprite>().alpha = 1f;
                    }
                    if (index == 2)
                    {
                        SP_I[i].GetComponent<UISlicedSprite>().alpha = 1f;
                    }

                    // The number shown is 1-based, so slot 0 reads 1.
                    if (index == 1 && i + page * 12 < 32)
                    {
                        LB_I[i].text = (1 + i + page * 12).ToString("d0");
                    }
                    if (index == 2 && i + page * 12 < 32)
                    {
                        LB_I[i].text = (1 + i + page * 12).ToString("d0");
                    }
                    // The star sprite comes from the stored value, so a value of 3 picks Star_3.
                    // Face cells keep Star_0.
                    if (index == 1 && i + page * 12 < 32)
                    {
                        LB_Star[i].GetComponent<UISlicedSprite>().spriteName = "Star_" + I[1, i + page * 12].ToString("d0");
                    }
                    if (index == 2 && i + page * 12 < 32)
                    {
                        LB_Star[i].GetComponent<UISlicedSprite>().spriteName = "Star_" + I[2, i + page * 12].ToString("d0");
                    }
                    // Slots 32 and above are hidden again here, because the alpha of 1 set above
                    // would otherwise show them.
                    if ((index == 1) && (i + page * 12 >= 32))
                    {
                        SP_I[i].GetComponent<UISlicedSprite>().alpha = 0f;
                    }
                    if ((index == 2) && (i + page * 12 >= 32))
                    {
                        SP_I[i].GetComponent<UISlicedSprite>().alpha = 0f;
                    }
                }
            }
        }
        if (index == 0)
        {
            index_Sel[0].gameObject.GetComponent<UISlicedSprite>().color = Color.green;
            index_Sel[1].gameObject.GetComponent<UISlicedSprite>().color = Color.white;
            index_Sel[2].gameObject.GetComponent<UISlicedSprite>().color = Color.white;
        }
        if (index == 1)
        {
            index_Sel[0].gameObject.GetComponent<UISlicedSprite>().color = Color.white;
            index_Sel[1].gameObject.GetComponent<UISlicedSprite>().color = Color.green;
            index_Sel[2].gameObject.GetComponent<UISlicedSprite>().color = Color.white;
        }
        if (index == 2)
        {
            index_Sel[0].gameObject.GetComponent<UISlicedSprite>().color = Color.white;
            index_Sel[1].gameObject.GetComponent<UISlicedSprite>().color = Color.white;
            index_Sel[2].gameObject.GetComponent<UISlicedSprite>().color = Color.green;
        }
        // All markers are cleared first, then the chosen slot's marker is shown if that slot lies
        // on this page. For example, sel[1] = 14 on page 1 lights cell 2, while on page 0 or 2 no
        // marker is lit.
        for (int i = 0; i < 12; i++)
        {
            can_Sel[i].gameObject.SetActive(false);

        }
        if (index == 0)
        {
            if (sel[0] >= 0 + page * 12 && sel[0] < 12 + page * 12)
            {
                can_Sel[sel[0] - page * 12].gameObject.SetActive(true);
            }
        }
        if (index == 1)
        {
            if (sel[1] >= 0 + page * 12 && sel[1] < 12 + page * 12)
            {
                can_Sel[sel[1] - page * 12].gameObject.SetActive(true);

            }
        }
        if (index == 2)
        {
            if (sel[2] >= 0 + page * 12 && sel[2] < 12 + page * 12)
            {
                can_Sel[sel[2] - page * 12].gameObject.SetActive(true);
            }
        }
        // The name label follows the face slot modulo 6, so slots 0 and 6 share a name. It is set
        // whichever tab is shown.
        if (sel[0] % 6 == 0)
        {
            LB_Name.text = "jiyeon";
        }
        if (sel[0] % 6 == 1)
        {
            LB_Name.text = "hyomin";
        }
        if (sel[0] % 6 == 2)
        {
            LB_Name.text = "eunjung";
        }
        if (sel[0] % 6 == 3)
        {
            LB_Name.text = "soyeon";
        }
        if (sel[0] % 6 == 4)
        {
            LB_Name.text = "q.ri";
        }
        if (sel[0] % 6 == 5)
        {
            LB_Name.text = "boram";
        }

        LB_R[0].text = R[0].ToString("d0");
        LB_R[1].text = R[1].ToString("d0");
    }
    /// <summary>
    /// Face tab handler: jumps to the page that holds sel[0] and sets index to 0 before redrawing.
    /// </summary>
    private void Index_1()
    {
        // Each 12-slot band maps to one page; a selection outside 0 to 47 leaves page as it was.
        if (sel[0] >= 0 && sel[0] < 12)
        {
            page = 0;
        }
        if (sel[0] >= 12 && sel[0] < 24)
        {
            page = 1;
        }
        if (sel[0] >= 24 && sel[0] < 36)
        {
            page = 2;
        }
        if (sel[0] >= 36 && sel[0] < 48)
        {
            page = 3;
        }
        index = 0;
        Look();
    }
    /// <summary>
    /// Same as Index_1 for the top tab, paging to sel[1].
    /// </summary>
    private void Index_2()
    {
        if (sel[1] >= 0 && sel[1] < 12)
        {
            page = 0;
        }
        if (sel[1] >= 12 && sel[1] < 24)
        {
            page = 1;
        }
        if (sel[1] >= 24 && sel[1] < 36)
        {
            page = 2;
        }
        if (sel[1] >= 36 && sel[1] < 48)
        {
            page = 3;
        }
        index = 1;
        Look();
    }
    /// <summary>
    /// Same as Index_1 for the bottom tab, paging to sel[2].
    /// </summary>
    private void Index_3()
    {
        if (sel[2] >= 0 && sel[2] < 12)
        {
            page = 0;
        }
        if (sel[2] >= 12 && sel[2] < 24)
        {
            page = 1;
        }
        if (sel[2] >= 24 && sel[2] < 36)
        {
            page = 2;
        }
        if (sel[2] >= 36 && sel[2] < 48)
        {
            page = 3;
        }
        index = 2;
        Look();
    }

    private void I_01()
    {
        int i = 0;
        // selTemp is stored even when the click selects nothing, because cardLook and card_A need
        // the clicked cell of a locked slot.
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        // Look redraws first. cardLook then fills the panel fields and opens the panel only for a
        // locked top or bottom slot, so face clicks never open it.
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 1 (slot page * 12 + 1), handled as in I_01.
    /// </summary>
    private void I_02()
    {
        int i = 1;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 2, handled as in I_01.
    /// </summary>
    private void I_03()
    {
        int i = 2;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 3, handled as in I_01.
    /// </summary>
    private void I_04()
    {
        int i = 3;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 4, handled as in I_01.
    /// </summary>
    private void I_05()
    {
        int i = 4;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 5, handled as in I_01.
    /// </summary>
    private void I_06()
    {
        int i = 5;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 6, handled as in I_01.
    /// </summary>
    private void I_07()
    {
        int i = 6;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 7, handled as in I_01.
    /// </summary>
    private void I_08()
    {
        int i = 7;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();

    }

    /// <summary>
    /// Cell 8, handled as in I_01.
    /// </summary>
    private void I_09()
    {
        int i = 8;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 9, handled as in I_01.
    /// </summary>
    private void I_10()
    {
        int i = 9;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 10, handled as in I_01.
    /// </summary>
    private void I_11()
    {
        int i = 10;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    /// <summary>
    /// Cell 11, the last cell of the page, handled as in I_01.
    /// </summary>
    private void I_12()
    {
        int i = 11;
        selTemp = i;
        if (index == 0)
        {
            if (I[0, page * 12 + i] != 0 && I[0, page * 12 + i] != 99)
            {
                sel[0] = page * 12 + i;
            }
        }
        else if (index == 1)
        {
            if (I[1, page * 12 + i] != 0 && I[1, page * 12 + i] != 99)
            {
                sel[1] = page * 12 + i;
            }
        }
        else if (index == 2)
        {
            if (I[2, page * 12 + i] != 0 && I[2, page * 12 + i] != 99)
            {
                sel[2] = page * 12 + i;
            }
        }
        Look();
        cardLook();
    }

    private void A_4()
    {
        int INDEX = 0;
        bool found = false;
        int num = sel[INDEX];
        index = INDEX;
        // Example: sel[0] = 3 with I[0,4] = 0 and I[0,5] = 2 ends at slot 5 on page 0. If no slot
        // from 4 to 48 qualifies, the result is slot 0.
        while (!found)
        {
            num = num + 1;
            if (I[INDEX, num] != 0 && I[INDEX, num] != 99)
            {
                found = true;

                sel[INDEX] = num;
                if (sel[INDEX] >= 0 && sel[INDEX] < 12)
                {
                    page = 0;
                }
                if (sel[INDEX] >= 12 && sel[INDEX] < 24)
                {
                    page = 1;
                }
                if (sel[INDEX] >= 24 && sel[INDEX] < 36)
                {
                    page = 2;
                }
                if (sel[INDEX] >= 36 && sel[INDEX] < 48)
                {
                    page = 3;
                }
                Look();
            }
            // This check runs after the hit test in the same pass, so at num 48 it applies even
            // when slot 48 qualified, and slot 0 wins.
            if (num >= 48)
            {
                found = true;
                sel[INDEX] = 0;
                page = 0;
                Look();
            }
        }
    }

    private void A_3()
    {
        int INDEX = 0;
        bool found = false;
        int num = sel[INDEX];
        index = INDEX;
        while (!found)
        {
            num = num - 1;
            if (num >= 0 && I[INDEX, num] != 0 && I[INDEX, num] != 99)
            {
                found = true;

                sel[INDEX] = num;
                if (sel[INDEX] >= 0 && sel[INDEX] < 12)
                {
                    page = 0;
                }
                if (sel[INDEX] >= 12 && sel[INDEX] < 24)
                {
                    page = 1;
                }
                if (sel[INDEX] >= 24 && sel[INDEX] < 36)
                {
                    page = 2;
                }
                if (sel[INDEX] >= 36 && sel[INDEX] < 48)
                {
                    page = 3;
                }
                Look();
            }
            // Setting 48 makes the next pass test 47, the top of the 0 to 47 range that the page
            // mapping covers, so the scan wraps and keeps going.
            if (num < 0)
            {
                num = 48;
            }
        }
    }

    /// <summary>
    /// Previous-top arrow: the same backward scan and wrap as A_3, over sel[1].
    /// </summary>
    private void A_5()
    {
        int INDEX = 1;
        bool found = false;
        int num = sel[INDEX];


        while (!found)
        {
            num = num - 1;
            if (num >= 0 && I[INDEX, num] != 0 && I[INDEX, num] != 99)
            {
                found = true;
                sel[INDEX] = num;
                // Unlike A_3, this sets index to the top tab only once a slot is found, just
                // before the redraw.
                index = INDEX;
                if (sel[INDEX] >= 0 && sel[INDEX] < 12)
                {
                    page = 0;
                }
                if (sel[INDEX] >= 12 && sel[INDEX] < 24)
                {
                    page = 1;
                }
                if (sel[INDEX] >= 24 && sel[INDEX] < 36)
                {
                    page = 2;
                }
                if (sel[INDEX] >= 36 && sel[INDEX] < 48)
                {
                    page = 3;
                }
                Look();
            }
            if (num < 0)
            {
                num = 48;
            }
        }
    }

    /// <summary>
    /// Next-top arrow: the same forward scan as A_4, over sel[1], wrapping to slot 0 at 48.
    /// </summary>
    private void A_6()
    {
        int INDEX = 1;
        bool found = false;
        int num = sel[INDEX];

        while (!found)
        {
            num = num + 1;
            // index is set on every pass; only its value at the Look call matters.
            index = INDEX;
            if (I[INDEX, num] != 0 && I[INDEX, num] != 99)
            {

                found = true;

                sel[INDEX] = num;
                if (sel[INDEX] >= 0 && sel[INDEX] < 12)
                {
                    page = 0;
                }
                if (sel[INDEX] >= 12 && sel[INDEX] < 24)
                {
                    page = 1;
                }
                if (sel[INDEX] >= 24 && sel[INDEX] < 36)
                {
                    page = 2;
                }
                if (sel[INDEX] >= 36 && sel[INDEX] < 48)
                {
                    page = 3;
                }
                Look();
            }
            if (num >= 48)
            {
                found = true;
                sel[INDEX] = 0;
                page = 0;
                Look();
            }
        }
    }

    /// <summary>
    /// Previous-bottom arrow: A_3's backward scan over sel[2].
    /// </summary>
    private void A_7()
    {
        int INDEX = 2;
        bool found = false;
        int num = sel[INDEX];
        index = INDEX;
        while (!found)
        {
            num = num - 1;
            if (num >= 0 && I[INDEX, num] != 0 && I[INDEX, num] != 99)
            {
                found = true;

                sel[INDEX] = num;
                if (sel[INDEX] >= 0 && sel[INDEX] < 12)
                {
                    page = 0;
                }
                if (sel[INDEX] >= 12 && sel[INDEX] < 24)
                {
                    page = 1;
                }
                if (sel[INDEX] >= 24 && sel[INDEX] < 36)
                {
                    page = 2;
                }
                if (sel[INDEX] >= 36 && sel[INDEX] < 48)
                {
                    page = 3;
                }
                Look();
            }
            if (num < 0)
            {
                num = 48;
            }
        }
    }

    /// <summary>
    /// Next-bottom arrow: A_4's forward scan over sel[2], wrapping to slot 0 at 48.
    /// </summary>
    private void A_8()
    {
        int INDEX = 2;
        bool found = false;
        int num = sel[INDEX];
        index = INDEX;
        while (!found)
        {
            num = num + 1;
            if (I[INDEX, num] != 0 && I[INDEX, num] != 99)
            {
                found = true;

                sel[INDEX] = num;
                if (sel[INDEX] >= 0 && sel[INDEX] < 12)
                {
                    page = 0;
                }
                if (sel[INDEX] >= 12 && sel[INDEX] < 24)
                {
                    page = 1;
                }
                if (sel[INDEX] >= 24 && sel[INDEX] < 36)
                {
                    page = 2;
                }
                if (sel[INDEX] >= 36 && sel[INDEX] < 48)
                {
                    page = 3;
                }
                Look();
            }
            if (num >= 48)
            {
                found = true;
                sel[INDEX] = 0;
                page = 0;
                Look();
            }
        }
    }

    /// <summary>
    /// Next-page button: advances page and wraps to 0 past the last page. The last page is 0 for
    /// the face tab, so it always lands on page 0, and 2 for top and bottom, covering slots 0 to
    /// 35. For example, the top tab on page 2 goes to page 0.
    /// </summary>
    private void A_2()
    {
        int num = 0;
        if (index == 0)
        {
            num = 0;
        }
        if (index == 1)
        {
            num = 2;
        }
        if (index == 2)
        {
            num = 2;
        }
        page = page + 1;
        if (page > num)
        {
            page = 0;
        }
        Look();
    }

    /// <summary>
    /// Previous-page button: the reverse of A_2. Below page 0 it wraps to the last page, so the top
    /// tab goes from page 0 to page 2.
    /// </summary>
    private void A_1()
    {
        int num = 0;
        if (index == 0)
        {
            num = 0;
        }
        if (index == 1)
        {
            num = 2;
        }
        if (index == 2)
        {
            num = 2;
        }
        page = page - 1;
        if (page < 0)
        {
            page = num;
        }
        Look();
    }

    /// <summary>
    /// Derives stats from the top and bottom slots. The base is 5/5/4. tier = slot/3 is added to
    /// every stat. bonus = slot%3 adds 1 to the third stat, then also to the first (bonus ≥ 1), then
    /// also to the second (bonus 2). Finally star level − 1 is added to each stat. Example: top slot
    /// 7 at level 3 gives tier 2 and bonus 1, so 8/7/7, and then +2 makes 10/9/9.
    /// </summary>
    private void State()
    {
        S[0, 0] = 5;
        S[0, 1] = 5;
        S[0, 2] = 4;
        S[1, 0] = 5;
        S[1, 1] = 5;
        S[1, 2] = 4;

        // tier and bonus come from the top slot number. For non-negative slots, bonus is 0, 1 or
        // 2, so one of the three branches overwrites all of row 0.
        int tier = sel[1] / 3;
        int bonus = sel[1] % 3;

        if (bonus == 0)
        {
            S[0, 2] = 4 + tier + 1;
            S[0, 0] = 5 + tier;
            S[0, 1] = 5 + tier;
        }
        if (bonus == 1)
        {

            S[0, 2] = 4 + tier + 1;
            S[0, 0] = 5 + tier + 1;
            S[0, 1] = 5 + tier;
        }
        if (bonus == 2)
        {

            S[0, 2] = 4 + tier + 1;
            S[0, 0] = 5 + tier + 1;
            S[0, 1] = 5 + tier + 1;
        }

        // The same rule applies to the bottom slot; for example, slot 5 gives tier 1 and bonus 2,
        // so 7/7/6 before the star level.
        int tier2 = sel[2] / 3;
        int bonus2 = sel[2] % 3;

        if (bonus2 == 0)
        {
            S[1, 2] = 4 + tier2 + 1;
            S[1, 0] = 5 + tier2;
            S[1, 1] = 5 + tier2;
        }
        if (bonus2 == 1)
        {

            S[1, 2] = 4 + tier2 + 1;
            S[1, 0] = 5 + tier2 + 1;
            S[1, 1] = 5 + tier2;
        }
        if (bonus2 == 2)
        {

            S[1, 2] = 4 + tier2 + 1;
            S[1, 0] = 5 + tier2 + 1;
            S[1, 1] = 5 + tier2 + 1;
        }

        // The star level is read at the chosen slot; a level of 1 adds nothing, and a value of 0
        // would subtract 1 from each stat.
        S[0, 0] = S[0, 0] + (I[1, sel[1]] - 1) * 1;
        S[0, 1] = S[0, 1] + (I[1, sel[1]] - 1) * 1;
        S[0, 2] = S[0, 2] + (I[1, sel[1]] - 1) * 1;
        S[1, 0] = S[1, 0] + (I[2, sel[2]] - 1) * 1;
        S[1, 1] = S[1, 1] + (I[2, sel[2]] - 1) * 1;
        S[1, 2] = S[1, 2] + (I[2, sel[2]] - 1) * 1;

        // The labels show the top and bottom rows added column by column.
        LB_S[0].text = (S[0, 0] + S[1, 0]).ToString("d0");
        LB_S[1].text = (S[0, 1] + S[1, 1]).ToString("d0");
        LB_S[2].text = (S[0, 2] + S[1, 2]).ToString("d0");

        S_TOT[0] = S[0, 0] + S[1, 0];
        S_TOT[1] = S[0, 1] + S[1, 1];
        S_TOT[2] = S[0, 2] + S[1, 2];

    }

    /// <summary>
    /// Start-game button: tells the ad object to hide, sends save to the components on this object,
    /// then loads the scene named Main.
    /// </summary>
    private void Go()
    {
        // DontRequireReceiver keeps SendMessage from logging an error when no component handles
        // the message.
        addMop.gameObject.SendMessage("hide", SendMessageOptions.DontRequireReceiver);

        // SendMessage calls its receivers immediately, so save runs while this scene is still
        // loaded.
        gameObject.SendMessage("save", SendMessageOptions.DontRequireReceiver);
        Application.LoadLevel("Main");
    }
    /// <summary>
    /// Sends setStart to this object's components, then redraws with whatever values they leave.
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    private void Reset()
    {
        gameObject.SendMessage("setStart", SendMessageOptions.DontRequireReceiver);
        Look();
    }

    /// <summary>
    /// Cancel on the purchase panel; nothing is spent.
    /// </summary>
    private void card_C()
    {
        cardPan.gameObject.SetActive(false);
    }
    /// <summary>
    /// Confirm on the purchase panel. Only if both counters cover need1 and need2 does it reduce
    /// them, set the clicked slot (selTemp + page * 12) of the current top or bottom row to 99,
    /// close the panel and redraw. If either counter is short, nothing changes and the panel stays
    /// open.
    /// </summary>
    private void card_A()
    {
        if (need1 <= R[0] && need2 <= R[1])
        {
            R[0] = R[0] - need1;
            R[1] = R[1] - need2;
            if (index == 1)
            {
                I[1, selTemp + page * 12] = 99;
            }
            if (index == 2)
            {
                I[2, selTemp + page * 12] = 99;
            }
            cardPan.gameObject.SetActive(false);
            Look();
        }
    }
    /// <summary>
    /// Prices the clicked slot and fills the purchase panel, opening the panel only when the slot
    /// is locked in the top or bottom row.
    /// </summary>
    private void cardLook()
    {
        // The price grows linearly with slot n = selTemp + 12 * page: need1 = (n - 1) * 20 + 40
        // and need2 = (n - 1) * 2 + 2. For example, slot 5 costs 120 and 10, and slot 0 costs 20
        // and 0.
        need1 = ((selTemp - 1) + (12 * page)) * 20 + 40;
        need2 = ((selTemp - 1) + (12 * page)) * 2 + 2;

        cardNeed1.text = need1.ToString("d0");
        cardNeed2.text = need2.ToString("d0");

        cardOwn1.text = R[0].ToString("d0");
        cardOwn2.text = R[1].ToString("d0");

        // The panel image uses the grid's prefixes and slot number, so it matches the clicked
        // cell.
        if (index == 1)
        {
            cardImg.GetComponent<UISlicedSprite>().spriteName = "Up_" + (selTemp + (12 * page)).ToString("d0");

        }
        if (index == 2)
        {
            cardImg.GetComponent<UISlicedSprite>().spriteName = "Low_" + (selTemp + (12 * page)).ToString("d0");
        }

        // The fields are filled on every click, but the panel only opens here; for unlocked, 99
        // and face slots the panel is left as it was.
        if ((index == 1 && I[1, selTemp + (12 * page)] == 0) || (index == 2 && I[2, selTemp + (12 * page)] == 0))
        {
            cardPan.gameObject.SetActive(true);

        }
    }

    /// <summary>
    /// BGM_Close and BGM_Open hide and show the music list without touching playback.
    /// </summary>
    private void BGM_Close()
    {
        BGM_Can.SetActive(false);
    }
    private void BGM_Open()
    {
        BGM_Can.SetActive(true);
    }

    /// <summary>
    /// Track button 0: stores the track number in the static BGM_Play_Val, then sends playCD to the
    /// spawned music panel, whose handler can read that static.
    /// </summary>
    private void BGM_0()
    {
        BGM_Play_Val = 0;
        // Instantiate names copies with a (Clone) suffix, so this finds a copy made from an object
        // named BGM_Pan, such as the one Start may spawn. If none exists, Find returns null and
        // the next line throws.
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// BGM_1 to BGM_20 repeat BGM_0 with their own track number; they match the 21 CD buttons that
    /// Start sets up.
    /// </summary>
    private void BGM_1()
    {
        BGM_Play_Val = 1;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_2()
    {
        BGM_Play_Val = 2;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_3()
    {
        BGM_Play_Val = 3;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_4()
    {
        BGM_Play_Val = 4;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_5()
    {
        BGM_Play_Val = 5;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_6()
    {
        BGM_Play_Val = 6;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_7()
    {
        BGM_Play_Val = 7;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_8()
    {
        BGM_Play_Val = 8;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_9()
    {
        BGM_Play_Val = 9;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_10()
    {
        BGM_Play_Val = 10;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_11()
    {
        BGM_Play_Val = 11;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_12()
    {
        BGM_Play_Val = 12;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_13()
    {
        BGM_Play_Val = 13;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_14()
    {
        BGM_Play_Val = 14;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_15()
    {
        BGM_Play_Val = 15;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_16()
    {
        BGM_Play_Val = 16;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_17()
    {
        BGM_Play_Val = 17;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_18()
    {
        BGM_Play_Val = 18;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_19()
    {
        BGM_Play_Val = 19;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    private void BGM_20()
    {
        BGM_Play_Val = 20;
        GameObject BGM_PAN = GameObject.Find("BGM_Pan(Clone)");
        BGM_PAN.gameObject.SendMessage("playCD", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Music category tabs: each sets BGM_Category and tints its own tab green and the other two
    /// white.
    /// </summary>
    private void BGM_Ca1()
    {
        BGM_Category = 0;
        BGM_Can1.GetComponent<UISlicedSprite>().color = Color.green;
        BGM_Can2.GetComponent<UISlicedSprite>().color = Color.white;
        BGM_Can3.GetComponent<UISlicedSprite>().color = Color.white;
    }
    /// <summary>
    /// Category 1, the second tab.
    /// </summary>
    private void BGM_Ca2()
    {
        BGM_Category = 1;
        BGM_Can1.GetComponent<UISlicedSprite>().color = Color.white;
        BGM_Can2.GetComponent<UISlicedSprite>().color = Color.green;
        BGM_Can3.GetComponent<UISlicedSprite>().color = Color.white;
    }
    /// <summary>
    /// Category 2, the third tab.
    /// </summary>
    private void BGM_Ca3()
    {
        BGM_Category = 2;
        BGM_Can1.GetComponent<UISlicedSprite>().color = Color.white;
        BGM_Can2.GetComponent<UISlicedSprite>().color = Color.white;
        BGM_Can3.GetComponent<UISlicedSprite>().color = Color.green;
    }
    /// <summary>
    /// Opens the help panel; nothing in this class closes it.
    /// </summary>
    private void lookHelp()
    {
        help_Pan.SetActive(true);
    }
}
