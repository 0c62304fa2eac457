/*
 * A Unity paint-to-reveal component: the player drags over this object's collider, and strokes go
 * into a runtime canvas texture while a pixel copy of Fon serves as the reference picture.
 * StartPaint builds the canvas and the target counts. OnMouseDown and OnMouseDrag map the mouse to
 * canvas pixels and route through ChoiseMode to the easy, normal or hard drawing method.
 * OnMouseUp, and in easy and hard modes the drawing method itself, score the result; easy reveals
 * reference colours, normal paints red into the right half, hard paints red into two random
 * quadrants scored separately. A pass reveals the whole picture, plays a particle effect and,
 * through NextPage, advances an album animation and restarts painting, or switches scene after the
 * last page. Methods share state through fields (brush centre, scratch rectangle, quadrant
 * bounds), so a bounds-setting call must come before any loop or Clear that reads them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FenveFen;
namespace Test
{
    /// <summary>
    /// Needs a BoxCollider2D and a SpriteRenderer on the same object, since StartPaint fetches both
    /// with GetComponent and the mouse callbacks arrive only through the collider.
    /// </summary>
    public class Test2 : MonoBehaviour
    {
        /// <summary>
        /// Selects which drawing method ChoiseMode runs and how StartPaint prepares the targets.
        /// </summary>
        public TypeMode mode; 
        /// <summary>
        /// Brush radius in canvas pixels; also the gap between two drag samples beyond which
        /// DrawRectangle bridges them, and in normal mode the margin kept right of the midline.
        /// </summary>
        public int value = 20;
        /// <summary>
        /// Hard mode only: a quadrant is scored mid-drag once its painted count exceeds its target
        /// times this factor, e.g. 10000 × 1.4 = 14000.
        /// </summary>
        public float border = 1.4f;
        /// <summary>
        /// Alpha given to every reference colour written to the canvas; at 0, ChangeGroupPixels
        /// paints nothing because its alpha test then always fails.
        /// </summary>
        [Header("На скільки затемняти альфу")]
        public float Alf;
        /// <summary>
        /// Pass ratio for scoring: overlapping or revealed pixels divided by the target count must
        /// exceed it.
        /// </summary>
        [Header("Скільки відсотків пікселів має бути зафарбованих")]
        public float procentPexels = 0.95f;
        /// <summary>
        /// Only the first element is played, by ShowStars.
        /// </summary>
        public ParticleSystem[] Stars;
        /// <summary>
        /// Must carry a PlayAnimationAlbum component; Start and NextPage play its animations in
        /// page order.
        /// </summary>
        public GameObject AlbomSkeleton;
        /// <summary>
        /// Gates all three drawing methods; cleared on a pass and set again by StartPaint.
        /// </summary>
        public bool isActive;
        List<Point> m_ControlPointList;
        /// <summary>
        /// Canvas shown by the sprite renderer; strokes written here become visible only after
        /// Apply.
        /// </summary>
        Texture2D texture;
        /// <summary>
        /// Reference picture: its alpha decides which pixels belong to the picture, and its colours
        /// are what reveals show.
        /// </summary>
        Texture2D m_ExampleTexture;
        Vector2 mouseClickPositon;
        Vector2 m_COlliderCenterPosition;
        Vector2 size;
        BoxCollider2D m_collider2D;
        SpriteRenderer m_SpriteRenderer;
        float width;
        float height;
        /// <summary>
        /// World-space edges of the collider, set in StartPaint and used to map the mouse position
        /// linearly onto canvas pixels.
        /// </summary>
        float left;
        float right;
        float top;
        float bot;
        /// <summary>
        /// Current brush centre in canvas pixels, written by the Draw methods and read by every
        /// brush and window method.
        /// </summary>
        int x;
        int y;
        Point m_Nearest1, m_Nearest2;
        /// <summary>
        /// Target and progress for easy and normal modes; a pixel adds to currentResultPixels when
        /// its alpha was 0 before painting.
        /// </summary>
        int countResultPixels;
        int currentResultPixels;
        Color color;
        public Texture2D Fon;
        int index;
        /// <summary>
        /// Animation step: 0 before Start, then 1 to 8 as NextPage plays each album animation.
        /// </summary>
        int page;
        /// <summary>
        /// The two distinct quadrants (1–4) scored in hard mode, chosen by
        /// CalculatePartForHardMode.
        /// </summary>
        int part1, part2;
        /// <summary>
        /// Per-quadrant targets in hard mode; int.MaxValue marks a quadrant that has passed and is
        /// locked.
        /// </summary>
        int countResultPixelsPart1;
        int countResultPixelsPart2;
        int currentResultPixelsPart1;
        int currentResultPixelsPart2;
        /// <summary>
        /// Stroke samples used to bridge fast drags; the previous one is null at the start of a
        /// stroke.
        /// </summary>
        Point mouseClickPositonPoint;
        Point mousePreviousClickPositonPoint;
        /// <summary>
        /// Scratch rectangle overwritten by several methods; each sets it just before its own loop.
        /// </summary>
        int startX;
        int startY;
        int finishX;
        int finishY;
        /// <summary>
        /// Quadrant bounds set by CalculateMinMax or Calculate and read by Clear and the scoring
        /// loops.
        /// </summary>
        int minX;
        int minY;
        int maxX;
        int maxY;
        /// <summary>
        /// On the first page plays the opening animation before building the canvas, so page is
        /// already 1 when the first pass reaches NextPage.
        /// </summary>
        private void Start()
        {
            if(page==0)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("1Fill");
                page++;
            }
            StartPaint();
        }
        /// <summary>
        /// Runs on every pass; the particle effect plays while NextPage waits before moving on.
        /// </summary>
        public void ShowStars()
        {

            Stars[0].Play();
            StartCoroutine(NextPage());
        }
        /// <summary>
        /// Each pass advances one page: pages 1–7 play the next album animation and increment page,
        /// and on page 8 the scene switches to the last scene. Either way the result is drawn and
        /// painting restarts.
        /// </summary>
        public IEnumerator NextPage()
        {
            // The 2.5 s delay lets the particle effect play before the animation changes.
            yield return new WaitForSeconds(2.5f);
            if (page == 1)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("2_Lak");
                page += 1;
            }
            else if (page == 2)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("3_Lak");
                page += 1;
            }
            else if (page == 3)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("4_Lak");
                page += 1;
            }
            else if (page == 4)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("5_Lak");
                page += 1;
            }
            else if (page == 5)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("6_Lak");
                page += 1;
            }
            else if (page == 6)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("7_Lak");
                page += 1;
            }
            else if (page == 7)
            {
                AlbomSkeleton.GetComponent<PlayAnimationAlbum>().PlayNextAnimation("8_Lak");
                page += 1;
            }
            else
            {
 SceneLoader.Instance.SwitchToScene(Scenes.LastScene);
            }

            // StartPaint then replaces the canvas and sprite with fresh ones, so the next round
            // starts empty with isActive true again.
            ViewResult();
            StartPaint();

        }
        /// <summary>
        /// Builds a round's state: world bounds for mouse mapping, a reference copy of Fon, an
        /// empty canvas of the same size bound to the sprite, and the target counts for the current
        /// mode. It must run before any drawing, since the Draw methods read left, right, top, bot
        /// and texture.
        /// </summary>
        void StartPaint()
        {
            isActive = true;
            m_ExampleTexture = Fon;
            m_collider2D = gameObject.GetComponent<BoxCollider2D>();
            // Only the immediate parent's scale is folded in; e.g. collider width 5.12, local
            // scale 1 and parent scale 2 give width 10.24.
            if (transform.parent != null)
            {
                width = m_collider2D.size.x * transform.localScale.x * transform.parent.localScale.x;
                height = m_collider2D.size.y * transform.localScale.y * transform.parent.localScale.y;
            }
            else
            {
                width = m_collider2D.size.x * transform.localScale.x;
                height = m_collider2D.size.y * transform.localScale.y;
            }
            // Edges are measured from the collider's bounds centre using the scaled size.
            left = m_collider2D.bounds.center.x - width / 2;
            right = m_collider2D.bounds.center.x + width / 2;
            top = m_collider2D.bounds.center.y + height / 2;
            bot = m_collider2D.bounds.center.y - height / 2;
            m_COlliderCenterPosition = m_collider2D.bounds.center;
            m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            Texture2D sourceTexture = Fon;
            // The canvas matches Fon's size so canvas and reference pixels line up index for
            // index.
            texture = new Texture2D(sourceTexture.width, sourceTexture.height);
            texture.Apply();
            // Pixels are copied into a new texture, so the reference is read from this copy rather
            // than from Fon.
            m_ExampleTexture = new Texture2D(sourceTexture.width, sourceTexture.height);
            m_ExampleTexture.SetPixels(sourceTexture.GetPixels());
            m_ExampleTexture.Apply();
            size = new Vector2(sourceTexture.width, sourceTexture.height);
            // The sprite covers the whole canvas with a centred pivot, so each Apply on texture
            // updates what the player sees.
            m_SpriteRenderer.sprite = Sprite.Create(texture, new Rect(Vector2.zero, new Vector2(size.x, size.y)), new Vector2(0.5f, 0.5f));
            m_SpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            sourceTexture = m_SpriteRenderer.sprite.texture;
            size = new Vector2(sourceTexture.width, sourceTexture.height);
            m_ControlPointList = new List<Point>();
            sourceTexture = gameObject.GetComponent<SpriteRenderer>().sprite.texture;
            countResultPixels = 0;
            currentResultPixels = 0;
            color = Color.white;
            m_ExampleTexture.Apply();
            // In easy mode the counter becomes width*height, and in normal mode the reference
            // picture's pixels in the right half (parts 2 and 3), where normal mode paints. In
            // hard mode only the two chosen quadrants are cleared and counted.
            if (mode != TypeMode.hard)
            {
                // Outer loop runs over columns, inner over rows, clearing each canvas pixel.
                for (int j = 0; j < sourceTexture.width; j++)
                {
                    for (int i = 0; i < sourceTexture.height; i++)
                    {
                        texture.SetPixel(j, i, Color.clear);
                        countResultPixels++;
                    }
                }
                if (mode == TypeMode.normal)
                    countResultPixels = ChangeTextureWithPart(2) + ChangeTextureWithPart(3);
                Debug.Log(countResultPixels);
            }
            else
            {
                // Hard mode clears only the two chosen quadrants; the rest of the canvas is not
                // cleared here.
                CalculatePartForHardMode();
            }
            // One Apply uploads all the SetPixel writes above.
            texture.Apply();
        }
        /// <summary>
        /// Picks two different quadrants by drawing from the list and removing each pick; e.g.
        /// drawing index 2 gives part1 = 3 and leaves {1, 2, 4} for part2. Progress counters
        /// restart at zero.
        /// </summary>
        void CalculatePartForHardMode()
        {
            List<int> list = new List<int>();
            list.Add(1);
            list.Add(2);
            list.Add(3);
            list.Add(4);
            int index = Random.Range(0, list.Count);
            part1 = list[index];
            list.RemoveAt(index);
            index = Random.Range(0, list.Count);
            part2 = list[index];
            list.RemoveAt(index);
            currentResultPixelsPart1 = 0;
            currentResultPixelsPart2 = 0;
            // Each count is the number of the reference picture's pixels (alpha above 0) in the
            // quadrant. These counts are the targets for CalculateHard.
            countResultPixelsPart1 = ChangeTextureWithPart(part1);
            countResultPixelsPart2 = ChangeTextureWithPart(part2);
            Debug.Log(countResultPixelsPart1 + "  |  " + countResultPixelsPart2);
        }
        /// <summary>
        /// Sets the scratch rectangle to the quadrant, counts reference pixels with alpha above 0
        /// there and clears the same canvas pixels. In texture coordinates y grows upward: 1 is
        /// upper-left, 2 upper-right, 3 lower-right, 4 lower-left. Integer halving puts an odd
        /// middle column on the right, e.g. width 513 gives x 0–255 and 256–512. An index outside
        /// 1–4 reuses whatever rectangle the fields already hold.
        /// </summary>
        int ChangeTextureWithPart(int index)
        {
            int count = 0;
            switch (index)
            {
                case 1:
                    startX = 0;
                    startY = texture.height / 2;
                    finishX = texture.width / 2;
                    finishY = texture.height;
                    break;
                case 2:
                    startX = texture.width / 2;
                    startY = texture.height / 2;
                    finishX = texture.width;
                    finishY = texture.height;
                    break;
                case 3:
                    startX = texture.width / 2;
                    startY = 0;
                    finishX = texture.width;
                    finishY = texture.height / 2;
                    break;
                case 4:
                    startX = 0;
                    startY = 0;
                    finishX = texture.width / 2;
                    finishY = texture.height / 2;
                    break;
            }
            for (int i = startX; i < finishX; i++)
            {
                for (int j = startY; j < finishY; j++)
                {
                    if(m_ExampleTexture.GetPixel(i,j).a>0)
                    {
                        count++;
                    }
                    texture.SetPixel(i, j, Color.clear);
                }
            }
            return count;
        }
        /// <summary>
        /// Unity calls this when a press starts on the collider; the previous sample is null here,
        /// so nothing is bridged to the last stroke.
        /// </summary>
        void OnMouseDown()
        {
            ChoiseMode();
        }
        /// <summary>
        /// Saves the last sample before ChoiseMode overwrites mouseClickPositonPoint, giving the
        /// pair DrawRectangle bridges.
        /// </summary>
        void OnMouseDrag()
        {
            mousePreviousClickPositonPoint = mouseClickPositonPoint;
            ChoiseMode();

        }
        void ChoiseMode()
        {
            switch (mode)
            {
                case TypeMode.easy:
                    DrawEasy();
                    break;
                case TypeMode.normal:
                    DrawNormal();
                    break;
                case TypeMode.hard:
                    DrawHard();
                    break;
            }
        }
        /// <summary>
        /// Paints a red brush clipped to each chosen quadrant and adds the newly painted counts to
        /// each quadrant's progress.
        /// </summary>
        void DrawHard()
        {
            if (isActive)
            {
                mouseClickPositon = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Linear world-to-pixel map: with 512 pixels over a 5.12-unit collider, a point
                // 2.56 units right of left gives round(256) − 1 = 255.
                x = Mathf.RoundToInt(texture.width / (right - left) * (mouseClickPositon.x - left)) - 1;
                y = Mathf.RoundToInt(texture.height / (top - bot) * (mouseClickPositon.y - bot)) - 1;
                // The point is stored before clamping, so gap filling uses the raw position while
                // the brush uses the clamped one.
                mouseClickPositonPoint = new Point(x, y);
                if (x < 0)
                {
                    x = 0;
                }
                if (y < 0)
                {
                    y = 0;
                }
                if (x >= texture.width)
                {
                    x = texture.width - 1;
                }
                if (y >= texture.height)
                {
                    y = texture.height - 1;
                }
                // A passed quadrant holds int.MaxValue and is no longer painted.
                if (countResultPixelsPart1 < int.MaxValue)
                {
                    currentResultPixelsPart1 += ChangeGroupPixelsNormal(part1);
                }
                if (countResultPixelsPart2 < int.MaxValue)
                {
                    currentResultPixelsPart2 += ChangeGroupPixelsNormal(part2);
                }
                // Samples within one drag further apart than the brush radius are joined by a
                // filled band so fast moves leave no gaps.
                if (mousePreviousClickPositonPoint != null)
                {
                    if (Distance(mouseClickPositonPoint, mousePreviousClickPositonPoint) > value)
                    {
                        DrawRectangle(mouseClickPositonPoint, mousePreviousClickPositonPoint);
                    }
                }
                texture.Apply();
                // Scores early mid-drag; a locked quadrant's target is int.MaxValue, so its
                // product with border never lets this fire again.
                if (currentResultPixelsPart1 > countResultPixelsPart1* border
                || currentResultPixelsPart2 > countResultPixelsPart2 * border)
                {
                    OnMouseUp();
                }
            }
        }
        /// <summary>
        /// Paints red into the right half only; scoring waits for OnMouseUp, which runs Calculate.
        /// </summary>
        void DrawNormal()
        {
            if (isActive)
            {
                mouseClickPositon = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                x = Mathf.RoundToInt(texture.width / (right - left) * (mouseClickPositon.x - left)) - 1;
                y = Mathf.RoundToInt(texture.height / (top - bot) * (mouseClickPositon.y - bot)) - 1;
                // Keeps the brush centre at least one radius right of the midline, e.g. width 512
                // and value 20 give x ≥ 276, so the circle reaches at most the midline.
                if (x < texture.width / 2 + value)
                {
                    x = texture.width / 2 + value;
                }
                if (y < 0)
                {
                    y = 0;
                }
                if (x >= texture.width)
                {
                    x = texture.width - 1;
                }
                if (y >= texture.height)
                {
                    y = texture.height - 1;
                }
                // Both right quadrants are brushed, each clipped to its own bounds, so a stroke
                // across the middle row paints into both.
                currentResultPixels += ChangeGroupPixelsNormal(2);

                currentResultPixels += ChangeGroupPixelsNormal(3);
                texture.Apply();
            }
        }
        /// <summary>
        /// Reveals the reference picture under the brush and passes as soon as the revealed share
        /// exceeds procentPexels, without waiting for mouse-up.
        /// </summary>
        void DrawEasy()
        {
            if (isActive)
            {
                mouseClickPositon = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                x = Mathf.RoundToInt(texture.width / (right - left) * (mouseClickPositon.x - left)) - 1;
                y = Mathf.RoundToInt(texture.height / (top - bot) * (mouseClickPositon.y - bot)) - 1;
                mouseClickPositonPoint = new Point(x, y);
                if (x < 0)
                {
                    x = 0;
                }
                if (y < 0)
                {
                    y = 0;
                }
                if (x >= texture.width)
                {
                    x = texture.width - 1;
                }
                if (y >= texture.height)
                {
                    y = texture.height - 1;
                }
                if (mousePreviousClickPositonPoint != null)
                {
                    if (Distance(mouseClickPositonPoint, mousePreviousClickPositonPoint) > value)
                    {
                        DrawRectangle(mouseClickPositonPoint, mousePreviousClickPositonPoint);
                    }
                }
                // Paints only when the brush's square window holds some opaque reference pixel,
                // skipping strokes over empty areas.
                if (ChekColorOfGroupPixels())
                {
                    ChangeGroupPixels();
                    texture.Apply();
                }
                // countResultPixels is width*height in easy mode. For example, 512x512 =
                // 262144 at 0.95 needs more than 249036 revealed pixels.
                if (currentResultPixels * 1f / countResultPixels > procentPexels)
                {
                    // Reveals the whole picture, stops input, then starts the stars and the page
                    // change.
                    ViewResult();
                    isActive = false;
                    ShowStars();
                }
            }
        }
        /// <summary>
        /// Euclidean distance in pixels, e.g. (0,0) to (30,40) is 50.
        /// </summary>
        float Distance(Point p1, Point p2)
        {
            return Mathf.Sqrt((p1.x - p2.x) * (p1.x - p2.x) + (p1.y - p2.y) * (p1.y - p2.y));
        }
        bool ChekColorOfPixel(Color _color)
        {
            if (_color.a > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Scans the square window of side 2·value around the brush centre, clamped to the canvas,
        /// and returns true on the first reference pixel with alpha above 0.
        /// </summary>
        bool ChekColorOfGroupPixels()
        {
            startX = x - value;
            startY = y - value;
            finishX = x + value;
            finishY = y + value;
            if (startX < 0)
                startX = 0;
            if (startY < 0)
                startY = 0;
            if (finishX > texture.width)
                finishX = texture.width - 1;
            if (finishY > texture.height)
                finishY = texture.height - 1;
            for (int i = startX; i < finishX; i++)
            {
                for (int j = startY; j < finishY; j++)
                {
                    Color color = m_ExampleTexture.GetPixel(i, j);
                    if (color.a > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Ends a stroke: dropping the previous sample stops the next press from being bridged to
        /// this one, then scores by mode. DrawHard also calls this directly for early scoring.
        /// </summary>
        void OnMouseUp()
        {
            mousePreviousClickPositonPoint = null;
            if (mode != TypeMode.hard)
            {
                Calculate();
            }
            else
            {
                CalculateHard();
            }
        }
        /// <summary>
        /// A quadrant is checked only after its painted count exceeds its target. It then counts
        /// the painted pixels that are also opaque in the reference. Passing locks the quadrant
        /// and keeps what was painted; failing wipes it and resets its counter.
        /// </summary>
        void CalculateHard()
        {
            int count = 0;
            if (currentResultPixelsPart1 > countResultPixelsPart1)
            {
                // Sets minX..maxY to the quadrant so the count and any Clear cover exactly it.
                CalculateMinMax(part1);
                for (int i = minX; i < maxX; i++)
                {
                    for (int j = minY; j < maxY; j++)
                    {
                        if (texture.GetPixel(i, j).a > 0)
                        {
                            if (m_ExampleTexture.GetPixel(i, j).a > 0)
                            {
                                count++;
                            }
                        }
                    }
                }
                // E.g. 9600 overlapping pixels against a 10000 target gives 0.96, which passes at
                // 0.95.
                if (count * 1f / countResultPixelsPart1 > procentPexels)
                {
                    // Marking the target int.MaxValue locks the quadrant: no further painting, no
                    // early scoring and no rescoring.
                    countResultPixelsPart1 = int.MaxValue;
                }
                else
                {
                    // Wipes only this quadrant, since minX..maxY still hold its bounds.
                    Clear();
                    currentResultPixelsPart1 = 0;
                }
            }
            // Resets the overlap count before the second quadrant is scored.
            count = 0;
            if (currentResultPixelsPart2 > countResultPixelsPart2)
            {
                CalculateMinMax(part2);
                for (int i = minX; i < maxX; i++)
                {
                    for (int j = minY; j < maxY; j++)
                    {
                        if (texture.GetPixel(i, j).a > 0)
                        {
                            if (m_ExampleTexture.GetPixel(i, j).a > 0)
                            {
                                count++;
                            }
                        }
                    }
                }
                Debug.Log(count);
                Debug.Log(count * 1f / countResultPixelsPart2);
                if (count * 1f / countResultPixelsPart2 > procentPexels)
                {
                    countResultPixelsPart2 = int.MaxValue;
                }
                else
                {
                    Clear();
                    currentResultPixelsPart2 = 0;
                }
            }
            // The picture shows and the stars play only once both quadrants carry the int.MaxValue
            // mark.
            if (countResultPixelsPart2 == int.MaxValue && countResultPixelsPart1 == int.MaxValue)
            {
                ViewResult();
                ShowStars();
                isActive = false;
            }
            texture.Apply();
        }
        /// <summary>
        /// Checks the right half in the easy and normal modes. The check runs only once more pixels
        /// than the target count have been painted. It passes if enough painted pixels also overlap
        /// the reference; otherwise the half is wiped.
        /// </summary>
        void Calculate()
        {
            int count = 0;
            // The right half is both the scoring area and what Clear wipes on a fail.
            minX = texture.width / 2;
            maxX = texture.width;
            minY = 0;
            maxY = texture.height;
            if (currentResultPixels > countResultPixels)
            {
                for (int i = minX; i < maxX; i++)
                {
                    for (int j = minY; j < maxY; j++)
                    {
                        // Counts canvas pixels that are painted and also opaque in the reference.
                        if (texture.GetPixel(i, j).a > 0)
                        {
                            if (m_ExampleTexture.GetPixel(i, j).a > 0)
                            {
                                count++;
                            }
                        }
                    }
                }
                Debug.Log(count);
                Debug.Log(count * 1f / countResultPixels);
                // E.g. 30000 overlapping pixels against a 31000 target is about 0.968, which
                // passes at 0.95.
                if (count * 1f / countResultPixels > procentPexels)
                {
                    ViewResult();
                    isActive = false;
                    ShowStars();
                }
                else
                {
                    Clear();
                    currentResultPixels = 0;
                }
                // Uploads the wipe after a fail; after a pass ViewResult has already applied.
                texture.Apply();
            }
        }
        /// <summary>
        /// Makes the rectangle in minX..maxY transparent without Apply; callers set those bounds
        /// first and apply afterwards.
        /// </summary>
        void Clear()
        {
            for (int i = minX; i < maxX; i++)
            {
                for (int j = minY; j < maxY; j++)
                {
                    texture.SetPixel(i, j, Color.clear);
                }
            }
        }
        /// <summary>
        /// Copies every reference pixel into the canvas with alpha Alf and applies, showing the
        /// full picture at once.
        /// </summary>
        void ViewResult()
        {
            for (int i = 0; i < texture.width; i++)
            {
                for (int j = 0; j < texture.height; j++)
                {
                    Color color = m_ExampleTexture.GetPixel(i, j);
                    color.a = Alf;
                    texture.SetPixel(i, j, color);
                }
            }
            texture.Apply();
        }
        /// <summary>
        /// Easy-mode brush: inside the circle of radius value around (x, y), writes the reference
        /// colour with alpha Alf and counts pixels that were fully transparent, so repainting a
        /// pixel does not raise progress.
        /// </summary>
        void ChangeGroupPixels()
        {
            startX = x - value;
            startY = y - value;
            finishX = x + value;
            finishY = y + value;
            if (startX < 0)
                startX = 0;
            if (startY < 0)
                startY = 0;
            if (finishX > texture.width)
                finishX = texture.width - 1;
            if (finishY > texture.height)
                finishY = texture.height - 1;

            for (int i = startX; i < finishX; i++)
            {
                for (int j = startY; j < finishY; j++)
                {

                    // Circle test on squared distances; with value 20, offset (12, 16) is exactly
                    // 20 away and is included.
                    if ((i - x) * (i - x) + (j - y) * (j - y) <= value * value)
                    {
                        Color color = m_ExampleTexture.GetPixel(i, j);
                        color.a = Alf;
                        // Because alpha was just set to Alf, this tests Alf rather than the
                        // reference pixel.
                        if (ChekColorOfPixel(color))
                        {
                            if(texture.GetPixel(i,j).a == 0)
                            {
                                currentResultPixels++;
                            }
                            texture.SetPixel(i, j, color);
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Quadrant-clipped brush for normal and hard modes: paints red only into fully transparent
        /// canvas pixels inside the circle and returns how many it painted, so each pixel counts
        /// once. It leaves minX..maxY set to that quadrant.
        /// </summary>
        int ChangeGroupPixelsNormal(int part)
        {
            int count = 0;
            CalculateMinMax(part);
            startX = x - value;
            startY = y - value;
            finishX = x + value;
            finishY = y + value;
            if (startX < minX)
                startX = minX;
            if (startY < minY)
                startY = minY;
            if (finishX > maxX)
                finishX = maxX - 1;
            if (finishY > maxY)
                finishY = maxY - 1;

            for (int i = startX; i < finishX; i++)
            {
                for (int j = startY; j < finishY; j++)
                {

                    if ((i - x) * (i - x) + (j - y) * (j - y) <= value * value)
                    {
                        if (texture.GetPixel(i, j).a == 0)
                        {
                            count++;
                            // Red marks painted pixels; scoring later needs only their non-zero
                            // alpha.
                            texture.SetPixel(i, j, Color.red);
                        }
                    }
                }
            }
            return count;
        }
        /// <summary>
        /// Same quadrant layout as ChangeTextureWithPart, written to the min/max fields instead of
        /// the scratch rectangle.
        /// </summary>
        void CalculateMinMax(int part)
        {
            switch (part)
            {
                case 1:
                    minX = 0;
                    minY = texture.height / 2;
                    maxX = texture.width / 2;
                    maxY = texture.height;
                    break;
                case 2:
                    minX = texture.width / 2;
                    minY = texture.height / 2;
                    maxX = texture.width;
                    maxY = texture.height;
                    break;
                case 3:
                    minX = texture.width / 2;
                    minY = 0;
                    maxX = texture.width;
                    maxY = texture.height / 2;
                    break;
                case 4:
                    minX = 0;
                    minY = 0;
                    maxX = texture.width / 2;
                    maxY = texture.height / 2;
                    break;
            }
        }
        /// <summary>
        /// Fills the band between two drag samples, as wide as the brush, with reference colours at
        /// alpha Alf, adding newly painted pixels to currentResultPixels. Diagonal segments become
        /// a rotated rectangle tested against four edge lines; horizontal or vertical ones use an
        /// axis-aligned box.
        /// </summary>
        void DrawRectangle(Point from, Point to)
        {
            float x0 = from.x;
            float x1 = to.x;
            float y0 = from.y;
            float y1 = to.y;
            float dx = x1 - x0;
            float dy = y1 - y0;
            float k1, k2, k3, k4, b1, b3, b2, b4, x, y, a, b, c;
            Point result1, result2, result3, result4;
            List<Point> FirstTwoPoints;
            int minXind, maxXind, minYind, maxYind;
            if (dx != 0 && dy != 0)
            {
                // The condition reduces to dy < 0; swapping the ends makes dy positive for the
                // line maths below.
                if ((dx > 0 && dy < 0) || (dx < 0 && dy < 0))
                {
                    x0 = to.x;
                    y0 = to.y;
                    x1 = from.x;
                    y1 = from.y;
                    dx = x1 - x0;
                    dy = y1 - y0;
                }
                k1 = dy / dx;
                b1 = y0 - k1 * x0;

                b2 = y0 - k1 * x0;
                k2 = k1;

                // Perpendiculars to the segment through each end: k3 is the negative reciprocal
                // slope, and b3 and b4 make the lines pass through (x0, y0) and (x1, y1).
                k3 = -1 / k1;
                b3 = y0 + x0 / k1;
                k4 = k3;
                b4 = y1 + x1 / k1;
                // Substituting y = k3·x + b3 into the circle of radius value around (x0, y0) gives
                // a·x² + b·x + c = 0; its roots are the corners one radius either side of the
                // start. E.g. (100,100) to (130,140) with value 20 gives (84,112) and (116,88).
                a = 1 + k3 * k3;
                b = 2 * k3 * (b3 - y0) - 2 * x0;
                c = x0 * x0 + (b3 - y0) * (b3 - y0) - value * value;
                float _result1 = Mathf.Sqrt(b * b - 4 * a * c);
                x = (-b - _result1) / (2 * a);
                y = k3 * x + b3;
                result1 = new Point((int)x, (int)y);

                x = (-b + _result1) / (2 * a);
                y = k3 * x + b3;
                result2 = new Point((int)x, (int)y);
                float d = Distance(result1, result2) / 2 + 2;
                b1 += d;
                b2 -= d;
                // Same for the end point; in the example above, (114,152) and (146,128).
                a = 1 + k4 * k4;
                b = 2 * k4 * (b4 - y1) - 2 * x1;
                c = x1 * x1 + (b4 - y1) * (b4 - y1) - value * value;
                float result3_ = Mathf.Sqrt(b * b - 4 * a * c);

                x = (-b - result3_) / (2 * a);
                y = k4 * x + b4;
                result3 = new Point((int)x, (int)y);

                x = (-b + result3_) / (2 * a);
                y = k4 * x + b4;
                result4 = new Point((int)x, (int)y);
                Point first, second, top, bottom;
                FirstTwoPoints = new List<Point>();
                FirstTwoPoints.Add(result1);
                FirstTwoPoints.Add(result2);
                FirstTwoPoints.Add(result3);
                FirstTwoPoints.Add(result4);
                // Bounding box of the four corners plus one pixel each way, clamped to the canvas.
                minXind = FindMin(result1.x, result2.x, result3.x, result4.x) - 1;
                if (minXind < 0)
                    minXind = 0;
                maxXind = FindMax(result1.x, result2.x, result3.x, result4.x) + 1;
                if (maxXind > texture.width)
                    maxXind = texture.width - 1;
                minYind = FindMin(result1.y, result2.y, result3.y, result4.y) - 1;
                if (minYind < 0)
                    minYind = 0;
                maxYind = FindMax(result1.y, result2.y, result3.y, result4.y) + 1;
                if (maxYind > texture.height)
                    maxYind = texture.height - 1;
                // Names the corners by extreme x and y; in the example left (84,112), right
                // (146,128), top (114,152), bottom (116,88).
                first = Left(FirstTwoPoints);
                second = Right(FirstTwoPoints);
                top = Top(FirstTwoPoints);
                bottom = Bottom(FirstTwoPoints);
                // Edges left–top and top–right bound the band from above, left–bottom and
                // bottom–right from below; a pixel is inside when it is on or below both upper
                // lines and on or above both lower ones.
                k1 = (1f * (top.y - first.y)) / (top.x - first.x);
                b1 = 1f * first.y - k1 * first.x;
                k2 = (1f * (second.y - bottom.y)) / (second.x - bottom.x);
                b2 = 1f * bottom.y - k2 * bottom.x;
                k3 = (1f * (first.y - bottom.y)) / (first.x - bottom.x);
                b3 = 1f * bottom.y - k3 * bottom.x;
                k4 = (1f * (second.y - top.y)) / (second.x - top.x);
                b4 = 1f * top.y - k4 * top.x;
                for (int i = minXind; i < maxXind; i++)
                {
                    for (int j = minYind; j < maxYind; j++)
                    {
                        if (j <= i * k1 + b1
                            && j >= i * k2 + b2
                            && j >= i * k3 + b3
                            && j <= i * k4 + b4)
                        {
                            // Only pixels that were transparent raise progress, so overlapping
                            // strokes are not counted twice.
                            if(texture.GetPixel(i,j).a == 0)
                            {
                                currentResultPixels++;
                            }
                            Color color = m_ExampleTexture.GetPixel(i, j);
                            color.a = Alf;
                            texture.SetPixel(i, j, color);
                        }
                    }
                }
            }
            else
            {

                // Here dx or dy is zero. A vertical segment widens by the radius in x, a
                // horizontal one in y; e.g. (100,50) to (100,90) with value 20 fills x 81–118 and
                // y 51–88.
                if (dx == 0)
                {
                    minXind = FindMin(from.x - value, to.x - value, from.x + value, to.x + value) + 1;
                    if (minXind < 0)
                        minXind = 0;
                    maxXind = FindMax(from.x - value, to.x - value, from.x + value, to.x + value) - 1;
                    if (maxXind > texture.width)
                        maxXind = texture.width - 1;
                }
                else
                {
                    minXind = FindMin(from.x, to.x, from.x, to.x) + 1;
                    if (minXind < 0)
                        minXind = 0;
                    maxXind = FindMax(from.x, to.x, from.x, to.x) - 1;
                    if (maxXind > texture.width)
                        maxXind = texture.width - 1;
                }
                if (dy == 0)
                {
                    minYind = FindMin(from.y - value, to.y - value, from.y + value, to.y + value) + 1;
                    if (minYind < 0)
                        minYind = 0;
                    maxYind = FindMax(from.y - value, to.y - value, from.y + value, to.y + value) - 1;
                    if (maxYind > texture.height)
                        maxYind = texture.height - 1;
                }
                else
                {
                    minYind = FindMin(from.y, to.y, from.y, to.y) + 1;
                    if (minYind < 0)
                        minYind = 0;
                    maxYind = FindMax(from.y, to.y, from.y, to.y) - 1;
                    if (maxYind > texture.height)
                        maxYind = texture.height - 1;
                }
                for (int i = minXind; i < maxXind; i++)
                {
                    for (int j = minYind; j < maxYind; j++)
                    {
                        if(texture.GetPixel(i,j).a==0)
                        {
                            currentResultPixels++;
                        }
                        Color color = m_ExampleTexture.GetPixel(i, j);
                        color.a = Alf;
                        texture.SetPixel(i, j, color);
                    }
                }
            }

        }
        /// <summary>
        /// Reports which chosen quadrant strictly contains (_x, _y): 1 for part1, 2 for part2, 0
        /// for neither, including points on a quadrant's edge rows or columns. It overwrites the
        /// scratch rectangle fields.
        /// </summary>
        int ChekPosibleDrawPixel(int _x,int _y)
        {
            switch(part1)
            {
                case 1:
                    startX = 0;
                    startY = texture.height / 2;
                    finishX = texture.width / 2;
                    finishY = texture.height;
                    break;
                case 2:
                    startX = texture.width / 2;
                    startY = texture.height / 2;
                    finishX = texture.width;
                    finishY = texture.height;
                    break;
                case 3:
                    startX = texture.width / 2;
                    startY = 0;
                    finishX = texture.width;
                    finishY = texture.height / 2;
                    break;
                case 4:
                    startX = 0;
                    startY = 0;
                    finishX = texture.width / 2;
                    finishY = texture.height / 2;
                    break;
            }
            if (_x > startX && _x < finishX 
                && _y > startY && _y < finishY)
            {
                return 1;
            }
            switch (part2)
            {
                case 1:
                    startX = 0;
                    startY = texture.height / 2;
                    finishX = texture.width / 2;
                    finishY = texture.height;
                    break;
                case 2:
                    startX = texture.width / 2;
                    startY = texture.height / 2;
                    finishX = texture.width;
                    finishY = texture.height;
                    break;
                case 3:
                    startX = texture.width / 2;
                    startY = 0;
                    finishX = texture.width;
                    finishY = texture.height / 2;
                    break;
                case 4:
                    startX = 0;
                    startY = 0;
                    finishX = texture.width / 2;
                    finishY = texture.height / 2;
                    break;
            }
            if (_x > startX && _x < finishX
                && _y > startY && _y < finishY)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Returns the point with the smallest x; on ties the earliest in the list wins. Right, Top
        /// and Bottom follow the same rule for largest x, largest y and smallest y.
        /// </summary>
        Point Left(List<Point> points)
        {
            float _X = points[0].x;
            int index = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].x < _X)
                {
                    _X = points[i].x;
                    index = i;
                }
            }
            return points[index];
        }
        Point Right(List<Point> points)
        {
            float _X = points[0].x;
            int index = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].x > _X)
                {
                    _X = points[i].x;
                    index = i;
                }
            }
            return points[index];
        }
        Point Top(List<Point> points)
        {
            float _Y = points[0].y;
            int index = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].y > _Y)
                {
                    _Y = points[i].y;
                    index = i;
                }
            }
            return points[index];
        }
        Point Bottom(List<Point> points)
        {
            float _Y = points[0].y;
            int index = 0;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].y < _Y)
                {
                    _Y = points[i].y;
                    index = i;
                }
            }
            return points[index];
        }
        /// <summary>
        /// Smallest of four ints; FindMax below returns the largest in the same way.
        /// </summary>
        int FindMin(int x1, int x2, int x3, int x4)
        {
            int _x1 = x1;
            if (_x1 > x2)
            {
                _x1 = x2;
            }
            if (_x1 > x3)
            {
                _x1 = x3;
            }
            if (_x1 > x4)
            {
                _x1 = x4;
            }
            return _x1;
        }
        int FindMax(int x1, int x2, int x3, int x4)
        {
            int _x1 = x1;
            if (_x1 < x2)
            {
                _x1 = x2;
            }
            if (_x1 < x3)
            {
                _x1 = x3;
            }
            if (_x1 < x4)
            {
                _x1 = x4;
            }
            return _x1;
        }
    }
}
