/*
 * Fills a panel of two titles and a body, and stacks those text meshes vertically. UpdatePanel
 * wraps each string with TextHandler.Wrap only when it is longer than its matching limit, then
 * writes all three TextMeshes. OnEnable calls PlaceText, which puts each present mesh just below
 * the previous one using renderer bounds. It then moves the second title and the body down by
 * fixed offsets.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class BlackPanel : MonoBehaviour
{
    public TextMesh title;
    public TextMesh title2;
    public TextMesh content;
    string title_t2;
    string title_t;
    string content_t;
    /// <summary>
    /// line_length, title_length and title2_length are character counts above which the body and
    /// the titles get wrapped; lines is not read here.
    /// </summary>
    public int line_length;
    public int lines;
    public int title_length;
    public int title2_length;
    public SceneController_game sceneController;
    string cnt;
    string ttl;
    // Use this for initialization
    public virtual void  Start ( )  
    {
        this.sceneController = (SceneController_game) GameObject.Find("SceneController").GetComponent(typeof(SceneController_game));
    }
    public virtual void  UpdatePanel ( string title_, string content_ )  
    {
        // The two-argument form leaves the second title empty.
        this.UpdatePanel(title_, string.Empty, content_);
    }
    public virtual void  UpdatePanel ( string title_, string title_2, string content_ )  
    {
        if (Debug.isDebugBuild)          Debug.Log("BlackPanel.js   UpdatePanel()    --- start ---");
        // With title_length 20, a 25-character title goes through Wrap, while a 20-character one
        // is kept as it is.
        if ( Extensions.get_length(title_) > this.title_length )  
        {
            ttl = title_;
            this.title_t = TextHandler.Wrap(ttl, this.title_length, 0);
        }
        else 
            this.title_t = title_;
        if ( Extensions.get_length(title_2) > this.title2_length )  
        {
            ttl = title_2;
            this.title_t2 = TextHandler.Wrap(ttl, this.title2_length, 0);
        }
        else 
            this.title_t2 = title_2;
        if ( Extensions.get_length(content_) > this.line_length )  
        {
            cnt = content_;
            this.content_t = TextHandler.Wrap(cnt, this.line_length, 0);
        }
        else 
            this.content_t = content_;

        if (Debug.isDebugBuild)          Debug.Log("BlackPanel.js   UpdatePanel()    --- END ---");
        this.title.text = title_t;
        this.title2.text = title_t2;
        this.content.text = content_t;
    }
    public virtual void  OnEnable ( )  
    {
        this.PlaceText();
    }
    public virtual void  PlaceText ( )  
    {
        System.Collections.Generic.List<TextMesh> myList = new System.Collections.Generic.List<TextMesh>();
        if( this.title != null )myList.Add(this.title);
        if( this.title2 != null )myList.Add(this.title2);
        if( this.content != null )myList.Add(this.content);
        // Missing meshes are left out of the list, so each present mesh sits under the previous
        // present one; if title2 is null, content goes directly under title.
        for( int i = 0; i < myList.Count - 1; i++ )PlaceTextBelowText(myList[i],myList[i+1]);
        if( this.title2 != null )
        {
            Vector3 v = this.title2.transform.position;
            // These shifts happen after stacking. Content moves 0.05 and title2 moves only 0.025,
            // so the gap between them grows by 0.025 world units.
            v.y -= 0.025f;
            this.title2.transform.position = v;
        }
        if( this.content != null )
        {
            Vector3 v0 = this.content.transform.position;
            v0.y -= 0.05f;
            this.content.transform.position = v0;
        }
    }
    public virtual void  PlaceTextBelowText ( TextMesh sourceText, TextMesh targetText )  
    {
        // Only y is changed; x and z keep the target's current position.
        var targetPos = targetText.transform.position;
        var sourceBounds = sourceText.renderer.bounds;
        var targetBounds = targetText.renderer.bounds;
        // The target's top edge is placed on the source's bottom edge. With the source bottom at
        // 1.0 and a target height of 0.2, the pivot y becomes 0.9 for middle anchors, 1.0 for
        // upper and 0.8 for lower.
        if (targetText.anchor == TextAnchor.MiddleLeft || targetText.anchor == TextAnchor.MiddleCenter || targetText.anchor == TextAnchor.MiddleRight)
        {
            targetPos.y = sourceBounds.min.y - targetBounds.extents.y;
        }
        else
        {
            if (targetText.anchor == TextAnchor.UpperLeft || targetText.anchor == TextAnchor.UpperCenter || targetText.anchor == TextAnchor.UpperRight)
            {
                targetPos.y = sourceBounds.min.y;
            }
            else
            {
                if (targetText.anchor == TextAnchor.LowerLeft || targetText.anchor == TextAnchor.LowerCenter || targetText.anchor == TextAnchor.LowerRight)
                {
                    targetPos.y = sourceBounds.min.y - targetBounds.size.y;
                }
            }
        }
        targetText.transform.position = targetPos;
    }
    public virtual void  Main ( )  {
    }
}
