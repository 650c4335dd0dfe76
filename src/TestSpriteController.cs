/*
 * Turns the order in which this object's trigger enters tagged marker colliders into step calls on
 * two controllers. Plain tags drive Scriptes.BackgroundController; B_-prefixed tags drive
 * Scriptes.BackBackgroundController. Each side of each axis has three marker sets: unsuffixed, 1
 * and 2. Entering a marker sets its flag and clears the same side's flags in the other sets; if
 * the opposite marker of the same set is flagged, that flag is cleared and a call fires. Bottom
 * then top calls AddUp, top then bottom AddDown, left then right AddRight, right then left
 * AddLeft.
 */
using UnityEngine;

public class TestSpriteController : MonoBehaviour
{
    /// <summary>
    /// Foreground flags for the unsuffixed markers; a true flag is an entry waiting for the
    /// opposite side of the same set.
    /// </summary>
    private bool right;
    private bool left;
    private bool top;
    private bool bottom;

    /// <summary>
    /// The same flags for markers with suffix 1.
    /// </summary>
    private bool right1;
    private bool left1;
    private bool top1;
    private bool bottom1;

    /// <summary>
    /// The same flags for markers with suffix 2.
    /// </summary>
    private bool right2;
    private bool left2;
    private bool top2;
    private bool bottom2;

    /// <summary>
    /// The B_ flags repeat the three sets for the back controller and are never touched by
    /// foreground tags.
    /// </summary>
    private bool B_right;
    private bool B_left;
    private bool B_top;
    private bool B_bottom;

    /// <summary>
    /// Back-controller flags for suffix 1.
    /// </summary>
    private bool B_right1;
    private bool B_left1;
    private bool B_top1;
    private bool B_bottom1;

    /// <summary>
    /// Back-controller flags for suffix 2.
    /// </summary>
    private bool B_right2;
    private bool B_left2;
    private bool B_top2;
    private bool B_bottom2;


    private bool m_right;
    private bool m_left;
    private bool m_top;
    private bool m_bottom;

    private bool m_right1;
    private bool m_left1;
    private bool m_top1;
    private bool m_bottom1;

    private bool m_right2;
    private bool m_left2;
    private bool m_top2;
    private bool m_bottom2;


    public Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Foreground and B_ tags are distinct strings, so one enter matches at most one branch in
    /// total. Within a set, a side and its opposite are never both true, because entering one
    /// clears a pending other.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("top"))
        {
            // Clearing the other sets' top flags stops a later bottom1 or bottom2 entry from
            // pairing with an older top1 or top2 mark.
            top1 = false;
            top2 = false;
            top = true;
            if (bottom)
            {
                // Cleared before the call, so re-entering top without touching bottom again does
                // not repeat AddUp.
                bottom = false;
                Scriptes.BackgroundController.Instance.AddUp();
            }
        }
        else if (other.gameObject.CompareTag("bottom"))
        {
            // Mirror of the top branch: a pending top mark turns this entry into AddDown. Going
            // bottom, top, bottom therefore calls AddUp, then AddDown, because top stays set after
            // firing.
            bottom2 = false;
            bottom1 = false;
            bottom = true;
            if (top)
            {
                top = false;
                Scriptes.BackgroundController.Instance.AddDown();
            }
        }
        else if (other.gameObject.CompareTag("right"))
        {
            // Horizontal markers work the same way: a pending left mark makes this entry fire
            // AddRight.
            right1 = false;
            right2 = false;
            right = true;
            if (left)
            {
                left = false;
                Scriptes.BackgroundController.Instance.AddRight();
            }
        }
        else if (other.gameObject.CompareTag("left"))
        {
            // A pending right mark makes this entry fire AddLeft.
            left1 = false;
            left2 = false;
            left = true;
            if (right)
            {
                right = false;
                Scriptes.BackgroundController.Instance.AddLeft();
            }
        }
        else if (other.gameObject.CompareTag("top1"))
        {
            // Set 1 pairs only with set 1: bottom1 then top1 calls AddUp, while bottom then top1
            // does not.
            top = false;
            top2 = false;
            top1 = true;
            if (bottom1)
            {
                bottom1 = false;
                Scriptes.BackgroundController.Instance.AddUp();
            }
        }
        else if (other.gameObject.CompareTag("bottom1"))
        {
            bottom = false;
            bottom2 = false;
            bottom1 = true;
            if (top1)
            {
                top1 = false;
                Scriptes.BackgroundController.Instance.AddDown();
            }
        }
        else if (other.gameObject.CompareTag("right1"))
        {
            right = false;
            right2 = false;
            right1 = true;
            if (left1)
            {
                left1 = false;
                Scriptes.BackgroundController.Instance.AddRight();
            }
        }
        else if (other.gameObject.CompareTag("left1"))
        {
            // Here the flag is set before the others are cleared; with separate fields, the order
            // gives the same result.
            left1 = true;
            left = false;
            left2 = false;
            if (right1)
            {
                right1 = false;
                Scriptes.BackgroundController.Instance.AddLeft();
            }
        }
        else if (other.gameObject.CompareTag("top2"))
        {
            // Set 2 follows the same pairing rules with its own flags.
            top1 = false;
            top = false;
            top2 = true;
            if (bottom2)
            {
                bottom2 = false;
                Scriptes.BackgroundController.Instance.AddUp();
            }
        }
        else if (other.gameObject.CompareTag("bottom2"))
        {
            // Set before clearing, as in left1; the outcome matches the other branches.
            bottom2 = true;
            bottom = false;
            bottom1 = false;
            if (top2)
            {
                top2 = false;
                Scriptes.BackgroundController.Instance.AddDown();
            }
        }
        else if (other.gameObject.CompareTag("right2"))
        {
            // A pending left2 mark makes this entry fire AddRight.
            right1 = false;
            right = false;
            right2 = true;
            if (left2)
            {
                left2 = false;
                Scriptes.BackgroundController.Instance.AddRight();
            }
        }
        else if (other.gameObject.CompareTag("left2"))
        {
            // Last foreground case; a tag matching no branch leaves every foreground flag
            // unchanged.
            left1 = false;
            left = false;
            left2 = true;
            if (right2)
            {
                right2 = false;
                Scriptes.BackgroundController.Instance.AddLeft();
            }
        }


        // The same state machine over the B_ flags, reporting to BackBackgroundController. As a
        // separate if, it is still checked when no foreground tag matched.
        if (other.gameObject.CompareTag("B_top"))
        {
            B_top1 = false;
            B_top2 = false;
            B_top = true;
            if (B_bottom)
            {
                // Example: B_bottom then B_top calls AddUp on the back controller and leaves only
                // B_top set.
                B_bottom = false;
                Scriptes.BackBackgroundController.Instance.AddUp();
            }
        }
        else if (other.gameObject.CompareTag("B_bottom"))
        {
            B_bottom2 = false;
            B_bottom1 = false;
            B_bottom = true;
            if (B_top)
            {
                B_top = false;
                Scriptes.BackBackgroundController.Instance.AddDown();
            }
        }
        else if (other.gameObject.CompareTag("B_right"))
        {
            // A pending B_left mark makes this entry fire AddRight on the back controller.
            B_right1 = false;
            B_right2 = false;
            B_right = true;
            if (B_left)
            {
                B_left = false;
                Scriptes.BackBackgroundController.Instance.AddRight();
            }
        }
        else if (other.gameObject.CompareTag("B_left"))
        {
            // A pending B_right mark makes this entry fire AddLeft on the back controller.
            B_left1 = false;
            B_left2 = false;
            B_left = true;
            if (B_right)
            {
                B_right = false;
                Scriptes.BackBackgroundController.Instance.AddLeft();
            }
        }
        else if (other.gameObject.CompareTag("B_top1"))
        {
            // Back set 1 pairs only with B_bottom1 and B_top1 marks.
            B_top = false;
            B_top2 = false;
            B_top1 = true;
            if (B_bottom1)
            {
                B_bottom1 = false;
                Scriptes.BackBackgroundController.Instance.AddUp();
            }
        }
        else if (other.gameObject.CompareTag("B_bottom1"))
        {
            B_bottom = false;
            B_bottom2 = false;
            B_bottom1 = true;
            if (B_top1)
            {
                B_top1 = false;
                Scriptes.BackBackgroundController.Instance.AddDown();
            }
        }
        else if (other.gameObject.CompareTag("B_right1"))
        {
            B_right = false;
            B_right2 = false;
            B_right1 = true;
            if (B_left1)
            {
                B_left1 = false;
                Scriptes.BackBackgroundController.Instance.AddRight();
            }
        }
        else if (other.gameObject.CompareTag("B_left1"))
        {
            // The flag is set first here too; the result is the same as clearing first.
            B_left1 = true;
            B_left = false;
            B_left2 = false;
            if (B_right1)
            {
                B_right1 = false;
                Scriptes.BackBackgroundController.Instance.AddLeft();
            }
        }
        else if (other.gameObject.CompareTag("B_top2"))
        {
            // Back set 2 follows the same rules with its own flags.
            B_top1 = false;
            B_top = false;
            B_top2 = true;
            if (B_bottom2)
            {
                B_bottom2 = false;
                Scriptes.BackBackgroundController.Instance.AddUp();
            }
        }
        else if (other.gameObject.CompareTag("B_bottom2"))
        {
            B_bottom2 = true;
            B_bottom = false;
            B_bottom1 = false;
            if (B_top2)
            {
                B_top2 = false;
                Scriptes.BackBackgroundController.Instance.AddDown();
            }
        }
        else if (other.gameObject.CompareTag("B_right2"))
        {
            B_right1 = false;
            B_right = false;
            B_right2 = true;
            if (B_left2)
            {
                B_left2 = false;
                Scriptes.BackBackgroundController.Instance.AddRight();
            }
        }
        else if (other.gameObject.CompareTag("B_left2"))
        {
            // Last case; a tag matching no branch leaves every B_ flag unchanged.
            B_left1 = false;
            B_left = false;
            B_left2 = true;
            if (B_right2)
            {
                B_right2 = false;
                Scriptes.BackBackgroundController.Instance.AddLeft();
            }
        }
    }
}
