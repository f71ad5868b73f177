using UnityEngine;

namespace Camera
{
    public class PlayAreaCameraColliders : MonoBehaviour
    {
        private UnityEngine.Camera c;
        private Vector2 leftBottom, leftTop, rightTop, leftTopOffset, rightTopOffset, rightBottom;
        private Vector2 middleLeftBottom, middleLeftTop, middleRightBottom, middleRightTop;

        /// <summary>
        /// Heights and widths might have to be adjusted depending on the resolution.
        /// Currently seems to be okay at 1920x1080.
        /// </summary>
        [SerializeField] private float HeightBottomPercent;
        [SerializeField] private float HeightTopPercent, WidthPercent;

        /// <summary>
        /// Set up all edges of the play area
        /// </summary>
        private void Awake()
        {
            // Without a main camera no walls are created at all, and the play area has no bounds.
            if (UnityEngine.Camera.main == null)
            {
                return;
            }

            c = UnityEngine.Camera.main;
            // Screen-to-world mapping with the near clip plane as depth only gives a flat
            // rectangle for an orthographic camera, so no walls are built for a perspective one.
            if (!c.orthographic) return;

            // These overwrite any values set in the Inspector, so the serialized fields have no
            // effect once Awake runs. At 1920x1080 they give a 108 px bottom inset, a 27 px top
            // inset and a 4.8 px side inset.
            HeightBottomPercent = c.pixelHeight * 0.10f;
            HeightTopPercent = c.pixelHeight * 0.025f;
            WidthPercent = c.pixelWidth * 0.0025f;

            leftBottom =
                c.ScreenToWorldPoint(new Vector3(WidthPercent, HeightBottomPercent, c.nearClipPlane));
            leftTop = c.ScreenToWorldPoint(
                new Vector3(WidthPercent, c.pixelHeight - HeightTopPercent, c.nearClipPlane));
            rightTop = c.ScreenToWorldPoint(
                new Vector3(c.pixelWidth - WidthPercent, (c.pixelHeight - HeightTopPercent),
                    c.nearClipPlane));
            rightBottom =
                c.ScreenToWorldPoint(new Vector3(c.pixelWidth - WidthPercent, HeightBottomPercent,
                    c.nearClipPlane));

            // The dividers start at screen y 0, below the bottom inset, and end 300 px above the
            // top, so nothing can pass around either end. The integer division of pixelWidth puts
            // them 2*WidthPercent apart around the centre.
            middleLeftBottom = c.ScreenToWorldPoint(new Vector3(c.pixelWidth / 2 - WidthPercent, 0,
                c.nearClipPlane));
            middleLeftTop = c.ScreenToWorldPoint(new Vector3(c.pixelWidth / 2 - WidthPercent,
                c.pixelHeight + 300, c.nearClipPlane));
            middleRightBottom = c.ScreenToWorldPoint(new Vector3(c.pixelWidth / 2 + WidthPercent, 0,
                c.nearClipPlane));
            middleRightTop = c.ScreenToWorldPoint(new Vector3(c.pixelWidth / 2 + WidthPercent,
                c.pixelHeight + 300, c.nearClipPlane));

            // The side walls rise 300 px past the top of the screen, so objects that go above the
            // top wall are still kept in from the sides.
            leftTopOffset = c.ScreenToWorldPoint(new Vector3(WidthPercent, c.pixelHeight + 300,
                c.nearClipPlane));
            rightTopOffset = c.ScreenToWorldPoint(new Vector3(c.pixelWidth - WidthPercent,
                c.pixelHeight + 300, c.nearClipPlane));

            CreateLeftEdgeColliders();

            CreateTopEdgeColliders();

            CreateRightEdgeColliders();

            CreateBottomEdgeColliders();

            CreateMiddleRightColliders();

            // Both dividers are always created here, not only when the duel phase begins, so they
            // split the play area from the start.
            CreateMiddleLeftColliders();
        }

        /// <summary>
        /// Creates the edge collider at the left.
        /// </summary>
        private void CreateLeftEdgeColliders()
        {
            // Parenting under this object lets all walls be moved or destroyed together; the
            // points are in local space, so a non-zero parent position would shift them.
            var edgeGameObject = new GameObject("LeftEdge") {transform = {parent = transform}};
            edgeGameObject.tag = "Edge";
            var edge = edgeGameObject.AddComponent<EdgeCollider2D>();
            edge.points = new[]
            {
                leftTopOffset,
                leftBottom
            };
        }

        /// <summary>
        /// Creates the edge collider at the top.
        /// </summary>
        private void CreateTopEdgeColliders()
        {
            var edgeGameObject = new GameObject("TopEdge") {transform = {parent = transform}};
            edgeGameObject.tag = "Edge";
            // Only the top and bottom walls get this layer, so collision rules can treat them
            // apart from the vertical walls. If the layer does not exist, NameToLayer returns -1,
            // and assigning that to layer fails.
            edgeGameObject.layer = LayerMask.NameToLayer("HorizontalEdge");
            var edge = edgeGameObject.AddComponent<EdgeCollider2D>();
            edge.points = new[]
            {
                leftTop,
                rightTop
            };
        }

        /// <summary>
        /// Creates the edge collider at the right.
        /// </summary>
        private void CreateRightEdgeColliders()
        {
            var edgeGameObject = new GameObject("RightEdge") {transform = {parent = transform}};
            edgeGameObject.tag = "Edge";
            var edge = edgeGameObject.AddComponent<EdgeCollider2D>();
            edge.points = new[]
            {
                rightTopOffset,
                rightBottom
            };
        }

        /// <summary>
        /// Creates the edge collider at the bottom.
        /// </summary>
        private void CreateBottomEdgeColliders()
        {
            var edgeGameObject = new GameObject("BottomEdge") {transform = {parent = transform}};
            edgeGameObject.tag = "Edge";
            edgeGameObject.layer = LayerMask.NameToLayer("HorizontalEdge");
            var edge = edgeGameObject.AddComponent<EdgeCollider2D>();
            edge.points = new[]
            {
                rightBottom,
                leftBottom
            };
        }

        /// <summary>
        /// Creates the edge collider between the player and the boss when Duel State is entered.
        /// </summary>
        private void CreateMiddleLeftColliders()
        {
            var edgeGameObject = new GameObject("MiddleLeftEdge")
                {transform = {parent = transform}};
            edgeGameObject.tag = "Edge";
            var edge = edgeGameObject.AddComponent<EdgeCollider2D>();
            edge.points = new[]
            {
                middleLeftBottom,
                middleLeftTop
            };
        }

        /// <summary>
        /// Creates the edge collider between the boss and the minions when Duel State is entered.
        /// This needs to be done, so the boss cannot see the minions
        /// and the minions cannot see the player.
        /// </summary>
        private void CreateMiddleRightColliders()
        {
            var edgeGameObject = new GameObject("MiddleRightEdge")
                {transform = {parent = transform}};
            edgeGameObject.tag = "Edge";
            var edge = edgeGameObject.AddComponent<EdgeCollider2D>();
            edge.points = new[]
            {
                middleRightBottom,
                middleRightTop
            };
        }
    }
}
