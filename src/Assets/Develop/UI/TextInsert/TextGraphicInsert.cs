/*
 * Lays GameObjects into a single line of UI Text. Each placeholder token in the string is replaced
 * with a run of spaces wide enough for its object, and the object is parented to a stretched
 * container under the Text and placed over that gap. The tokens are "[0]", "[1]" and so on, with
 * "[]" also accepted for the first. GetIconWidth supplies each object's left offset and width, and
 * preferredWidth measured on prefixes of the string gives where each gap starts. The container is
 * returned.
 */
using UnityEngine;
using UnityEngine.UI;

public static class TextGraphicInsert
{
    public static GameObject Set(Text text, string str, params GameObject[] subst)
    {
        text.font.RequestCharactersInTexture(str, text.fontSize);
        text.font.RequestCharactersInTexture(" ", text.fontSize);

        GameObject insertedObjects = new GameObject("InsertedGameObjects", typeof(RectTransform));
        insertedObjects.transform.SetParent(text.transform, true);
        insertedObjects.transform.localPosition = Vector3.zero;
        insertedObjects.transform.rotation = text.transform.rotation;

        RectTransform rect = insertedObjects.rectTransform();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.pivot = new Vector2(0, 0.5f);
        rect.offsetMin = rect.offsetMax = Vector2.zero;

        insertedObjects.transform.localScale = Vector3.one;

        CharacterInfo inf;
        text.font.GetCharacterInfo(' ', out inf, text.fontSize);
        float spaceSize = inf.advance;
       
        int[] insts = new int[subst.Length];
        string[] fmt = new string[subst.Length];
       
        // Token i is "[i]", and only token 0 falls back to "[]" when "[0]" is absent. insts holds
        // each token's first position, or -1 when it is missing.
        for(int i = 0; i < subst.Length; ++i)
        {
            fmt[i] = "[" + i + "]";
            insts[i] = str.IndexOf(fmt[i]);
            if(i == 0 && insts[i] < 0)
            {
                fmt[i] = "[]";
                insts[i] = str.IndexOf(fmt[i]);
            }
        }

        // Tokens are handled in order of their original position, so each measured prefix already
        // has the earlier tokens replaced. The index is searched again because those replacements
        // shift positions.
        while (true)
        {
            int next = -1;

            for(int i = 0; i < insts.Length; ++i)
            {
                if(insts[i] >= 0)
                {
                    if(next == -1 || insts[i] < insts[next])
                        next = i;
                }
            }
        
            if(next == -1)
                break;

            insts[next] = -1;

            int index = str.IndexOf(fmt[next]);
            GameObject obj = subst[next];
        
            if (obj)
            {
                obj.transform.SetParent(insertedObjects.transform, true);
                obj.transform.rotation = insertedObjects.transform.rotation;

                Vector2 icwidth = GetIconWidth(obj);
                // Adds a 10% margin plus two spaces. An icon 20 wide with a space advance of 5
                // gives ceil(22/5) + 2 = 7 spaces.
                int spaceCount = Mathf.CeilToInt(icwidth.y * 1.1f / spaceSize) + 2;

                str = str.Replace(fmt[next], new string(' ', spaceCount));
                text.text = str.Substring(0, index);        
                float pos_pre = text.preferredWidth;
                text.text = str.Substring(0, index + spaceCount);
                float pos_post = text.preferredWidth - pos_pre;
                // Centres the icon on its gap: the gap start plus half the gap width, less half
                // the icon width and its left offset.
                obj.rectTransform().anchoredPosition = new Vector2(pos_pre + pos_post * 0.5f - icwidth.y * 0.5f - icwidth.x, 0);
            }
            else
            {
                str = str.Replace(fmt[next], string.Empty);
            }
        }

        text.text = str;

        // Positions were measured from the left edge, so for centred alignments the container
        // shifts by half the unused width.
        if (text.alignment == TextAnchor.LowerCenter || text.alignment == TextAnchor.MiddleCenter || text.alignment == TextAnchor.UpperCenter)
            insertedObjects.rectTransform().anchoredPosition = new Vector2((text.rectTransform.rect.width - text.preferredWidth) * 0.5f, 0);

        return insertedObjects;
    }

    /// <summary>
    /// Returns the left offset and width of the union of all child Image rects relative to root,
    /// scaled by root's x scale. With no Images, it returns zero and root's own rect width.
    /// </summary>
    public static Vector2 GetIconWidth(GameObject root)
    { 
        Image[] vertIcons = root.GetComponentsInChildren<Image>();
        
        if (vertIcons.Length == 0)
            return new Vector2(0, root.transform.rectTransform().rect.width);
        
        Rect vertRect = vertIcons[0].rectTransform.rect.Transform(vertIcons[0].transform, root.transform);
        
        foreach (Image icon in vertIcons)
            vertRect = vertRect.Encapsulate(icon.rectTransform.rect.Transform(icon.transform, root.transform));

        return new Vector2(vertRect.x, vertRect.width) * root.transform.localScale.x;
    }
}
