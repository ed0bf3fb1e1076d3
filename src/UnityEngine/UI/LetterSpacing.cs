/*
 * Spreads the characters of the sibling Text apart horizontally as a UI vertex effect. It assumes
 * four vertices per character in text order, plus one quad per newline. Each quad is shifted by
 * its index in the line times an offset scaled by font size, and each line is then pulled back
 * according to horizontal alignment.
 */
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace UnityEngine.UI
{
    /// <summary>
    /// Effect to add space between each character of the Text.
    /// </summary>
    [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
    public class LetterSpacing : BaseVertexEffect
    {
        [SerializeField]
        private float m_spacing;

        protected LetterSpacing()
        {}

        /// <summary>
        /// The spacing between each character.
        /// Can be negative or positive.
        /// </summary>
        public float spacing
        {
            get { return m_spacing; }
            set
            {
                // Skipping equal values avoids a needless rebuild; SetVerticesDirty makes the
                // graphic rebuild its mesh and run ModifyVertices again.
                if (m_spacing == value)
                    return;
                m_spacing = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;

            var text = GetComponent<Text>();

            if (text == null)
            {
                Debug.LogWarning("LetterSpacing: Missing Text component");
                return;
            }

            string[] lines = text.text.Split('\n');

            Vector3 pos;
            // Spacing is in hundredths of the font size: spacing 10 at font size 20 moves each
            // letter 2 units further than the one before it.
            float letterOffset = spacing * text.fontSize / 100;
            float alignmentFactor = 0;
            int glyphIdx = 0;

            switch (text.alignment)
            {
                case TextAnchor.LowerLeft:
                case TextAnchor.MiddleLeft:
                case TextAnchor.UpperLeft:
                    alignmentFactor = 0f;
                    break;
                case TextAnchor.LowerCenter:
                case TextAnchor.MiddleCenter:
                case TextAnchor.UpperCenter:
                    alignmentFactor = 0.5f;
                    break;
                case TextAnchor.LowerRight:
                case TextAnchor.MiddleRight:
                case TextAnchor.UpperRight:
                    alignmentFactor = 1f;
                    break;
            }

            for (int lineIdx = 0; lineIdx < lines.Length; lineIdx++)
            {
                string line = lines[lineIdx];
                // Centered lines subtract half the added width and right-aligned lines subtract
                // all of it. For "abc" with offset 2, the shifts are -2, 0, 2 when centered and
                // -4, -2, 0 when right-aligned, so the anchored side stays in place.
                float lineOffset = (line.Length - 1) * letterOffset * alignmentFactor;

                for (int charIdx = 0; charIdx < line.Length; charIdx++)
                {
                    int i1 = glyphIdx * 4;
                    int i2 = glyphIdx * 4 + 1;
                    int i3 = glyphIdx * 4 + 2;
                    int i4 = glyphIdx * 4 + 3;
                    // Stops once the vertex list has no full quad left for the next character.
                    if (i4 > verts.Count - 1) return;

                    UIVertex v1 = verts[i1];
                    UIVertex v2 = verts[i2];
                    UIVertex v3 = verts[i3];
                    UIVertex v4 = verts[i4];

                    pos = Vector3.right * (letterOffset * charIdx - lineOffset);
                    v1.position += pos;
                    v2.position += pos;
                    v3.position += pos;
                    v4.position += pos;

                    verts[i1] = v1;
                    verts[i2] = v2;
                    verts[i3] = v3;
                    verts[i4] = v4;

                    glyphIdx++;
                }

                // The code counts one quad for each '\n' removed by the split, so the glyph index
                // skips one at each line end.
                glyphIdx++; // EOL char
            }
        }
    }
}
