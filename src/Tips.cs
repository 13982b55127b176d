/*
 * Shows a pager of full-screen tip images, controlled by a static on/off switch. Turning it on
 * finds the tip images, builds the page order and resets paging; turning it off discards the
 * single instance. While visible, main changes pages after a horizontal drag or an idle interval,
 * animating each change over SWAP_FRAME calls, and draw renders the sliding, cross-fading pair of
 * images plus arrow sprites. Sorted must be set before visibility is switched on, because only
 * reset reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ALVEDEX.Scene.Common.Timer;

class Tips
{
    const int MAX_TIPS = 100;
    const float SENSITIVITY = 200.0f;
    const int SWAP_FRAME = 20;

    private const int TIP_WIDTH = 720;

    /// <summary>
    /// The single instance. It is null while hidden, and also stays null when no tip images are
    /// found.
    /// </summary>
    static Tips c_inst = null;

    private List<string> m_tipsList = new List<string>();
    private int[] m_indices = null;
    private int m_page;
    private int m_swapCounter;
    private int m_autoSwapCounter;
    /// <summary>
    /// Number of idle calls, 240, before an automatic forward swap.
    /// </summary>
    private const int AUTO_SWAP = 2 * 120;
    private bool m_dir;
    /// <summary>
    /// X position where the drag started. A value of -1 means no drag is armed.
    /// </summary>
    private float m_touchX = -1.0f;

    private SpriteAnimeObject m_arrowL;
    private SpriteAnimeObject m_arrowR;

    private Tips() { }

    public static bool Visibility
    {
        get { return (c_inst != null); }
        set
        {
            if (value)
            {
                // createObject returns null when no images are found, which leaves Visibility
                // false.
                c_inst = c_inst ?? createObject();
                if (c_inst != null) { c_inst.reset(); }
            }
            else
            {
                c_inst = null;
            }
        }
    }

    public static bool Sorted { get; set; }

    public static int NumTips
    {
        // Number of pages in the current order, or 0 while hidden.
        get { return c_inst == null ? 0 : c_inst.m_indices.Length; }
    }

    public static int Current
    {
        get { return c_inst == null ? -1 : c_inst.m_page; }
    }

    private static Tips createObject()
    {
        List<string> list = new List<string>();

        // Probes tips_01, tips_02 and so on in the archive and stops at the first missing number,
        // so a gap in the numbering hides every later image.
        for (int i = 1; i <= MAX_TIPS; ++i)
        {
            string path = string.Format(GameResourcesRoot.MENU_PATH + "data/anim/tex/tips_{0:00}.png", i);
            if (FileLoader.isFileInArchive(path))
            {
                list.Add(path);
                continue;
            }
            break;
        }
        // Falls back to the Framework resource images only when the archive provides none.
        if (list.Count == 0)
        {
            for (int i = 1; i <= MAX_TIPS; ++i)
            {
                string path = string.Format("Framework/anim/tex/tips_{0:00}.png", i);
                if (IResTextureManager.loadResouce(path))
                {
                    list.Add(path);
                    continue;
                }
                break;
            }
            if (list.Count == 0)
            {
                return null;
            }
        }
        var inst = new Tips();
        inst.init(list);
        return inst;
    }

    public static void main(IResInput input)
    {
        if (c_inst != null) { c_inst.mainImpl(input); }
    }

    public static void draw()
    {
        if (c_inst != null) { c_inst.drawImpl(); }
    }

    private void init(List<string> files)
    {
        m_tipsList = files;
        // The arrows are created only when there are two or more images. mainImpl returns early
        // for a single page, so it never touches missing arrows.
        if (m_tipsList.Count > 1)
        {
            m_arrowL = new SpriteAnimeObject();
            m_arrowL.LoadFromFileResouce("FrameWork/anim/tips.bytes");
            m_arrowL.ChangeSeq(12);
            m_arrowL.m_pos.Set(10, 240, 0.0f);
            m_arrowL.Update();
            m_arrowR = new SpriteAnimeObject();
            // The right arrow copies the left arrow's loaded animation, then changes only its
            // sequence and position.
            m_arrowR.copy(m_arrowL);
            m_arrowR.ChangeSeq(11);
            m_arrowR.m_pos.Set(710, 240, 0.0f);
            m_arrowR.Update();
        }

        reset();
    }

    public void reset()
    {
        m_page = 0;
        m_swapCounter = 0;
        m_autoSwapCounter = 0;
        m_touchX = -1.0f;

        if (Sorted)
        {
            m_indices = Enumerable.Range(0, m_tipsList.Count).ToArray();
        }
        else
        {
            // Unsorted mode takes the first min(5, count) images and shuffles them using a random
            // key for each element, which OrderBy evaluates once per element. With 12 images, only
            // tips 1 to 5 appear, in random order.
            m_indices = Enumerable.Range(0, Mathf.Min(5, m_tipsList.Count)).OrderBy(_ => GameParameter.getRandom(MAX_TIPS)).Take(5).ToArray();
        }
    }
    
    private void mainImpl(IResInput input)
    {
        int num = m_indices.Length;
        // A single page has no swaps, drags or arrows to update.
        if (num == 1) { return; }

        m_arrowL.Update();
        m_arrowR.Update();

        // m_swapCounter is 0 when idle and counts upward from 1 during a swap. The page changes
        // only when it reaches 20. For example, with 3 pages and m_dir true, page 0 becomes (0 + 3
        // - 1) % 3 = 2.
        if (m_swapCounter != 0)
        {
            ++m_swapCounter;
            if (m_swapCounter == SWAP_FRAME)
            {
                m_swapCounter = 0;
                if (m_dir)
                {
                    m_page = (m_page + num - 1) % num;
                }
                else
                {
                    m_page = (++m_page) % num;
                }
            }
        }
        // Input and the idle timer are ignored while a swap is animating.
        if (m_swapCounter != 0) { return; }

        ++m_autoSwapCounter;
        if (m_autoSwapCounter == AUTO_SWAP)
        {
            m_autoSwapCounter = 0;
            m_swapCounter = 1;
            m_dir = false;
            return;
        }

        switch (input.getState(0))
        {
        case IResInput.InputTouchState.INPUT_STATE_TOUCH:
            {
                m_touchX = input.getTouchPos().x;
                m_autoSwapCounter = 0;
            }
            break;
        case IResInput.InputTouchState.INPUT_STATE_MOVE:
        case IResInput.InputTouchState.INPUT_STATE_UP:
            {
                m_autoSwapCounter = 0;
                // A drag of at least 200 pixels from the touch start triggers one swap. A
                // rightward drag sets m_dir and goes to the previous page. Clearing m_touchX stops
                // the same drag from swapping a second time.
                if (m_touchX >= 0.0f)
                {
                    float dist = input.getTouchPos().x - m_touchX;
                    if (Mathf.Abs(dist) >= SENSITIVITY)
                    {
                        m_touchX = -1.0f;
                        m_dir = (dist > 0.0f);
                        m_swapCounter = 1;
                    }
                }
            }
            break;
        }
    }

    private void drawImpl()
    {
        // Depth testing is turned off so the overlapping images and arrows draw in call order, and
        // it is turned back on at the end.
        IRes2DManager.setDepthEnable(false);
        float xx = 0.0f;
        // Progress eases quadratically. At counter 10, ss = 0.5, so the current image shifts 0.25
        // × 720 = 180 pixels and fades to 0.75 opacity, while the neighbouring image, placed one
        // width further along, fades in to 0.25.
        float ss = m_swapCounter / (float)SWAP_FRAME;
        if (m_swapCounter != 0)
        {
            if (m_dir) { xx += ss * ss * TIP_WIDTH; }
            else { xx -= ss * ss * TIP_WIDTH; }
        }
        float dd = 1.0f - ss * ss;
        IRes2DManager.drawSprite(getImg(m_page), xx, 0, xx + TIP_WIDTH, 480, 0f, 1, 1, 1, dd, 0, 0, 1, 1);
        if (m_swapCounter != 0)
        {
            int num = m_indices.Length;
            int page_idx = 0;
            dd = 1.0f - dd;
            if (m_dir)
            {
                page_idx = (m_page + num - 1) % num;
                xx -= TIP_WIDTH;
            }
            else
            {
                page_idx = (m_page + 1) % num;
                xx += TIP_WIDTH;
            }
            IRes2DManager.drawSprite(getImg(page_idx), xx, 0, xx + TIP_WIDTH, 480, 0f, 1, 1, 1, dd, 0, 0, 1, 1);
        }
        if (m_arrowL != null)
        {
            m_arrowL.Draw();
            m_arrowR.Draw();
        }
        IRes2DManager.setDepthEnable(true);
    }

    /// <summary>
    /// Maps a page position to an image path through the current order.
    /// </summary>
    public string getImg(int idx) { return m_tipsList[m_indices[idx]]; }
}
