/*
 * Fixed scene number, internal scene name and display title for the report scene.
 */
using UnityEngine;

public class ReportConst
{
    public const int SCENE_ID = 4;
    public const string SCENE_NAME = "Report";
    public const string SCENE_TITLE = "レポート";
}
