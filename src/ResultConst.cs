/*
 * Fixed scene number, internal scene name and display title for the result screen, plus a nested
 * set of result-screen message texts. Each text holding {n} markers is a format template to be
 * filled at use; the rest are shown as they are.
 */
using UnityEngine;

public class ResultConst  {
    public const int SCENE_ID = 8;
	public const string SCENE_NAME = "Result";
    public const string SCENE_TITLE = "探索結果";

    public class Text
    {
        /// <summary>
        /// Takes six arguments: {0} is a prefix and {1} the current class, then two candidate
        /// pairs, name then detail, as {2}/{3} and {4}/{5}; string.Format with fewer than six
        /// throws FormatException.
        /// </summary>
        public const string CLASSCHANGE = "{0}クラスチェンジ!\n現在のクラス：{1}\n\n次のクラス候補：{2}\n  {3}\n次のクラス候補：{4}\n  {5}\n";
        public const string CLASSCHANGE_FINISH = "クラスチェンジ完了\nクラスが < {0} > になりました。\n";
        public const string STAGECLEARBONUS = "ステージ初クリアボーナス！\n\n結晶{0}個を獲得した。";
        public const string FIND_NEW_FLOOR = "新たな情報を発見した。\n\n{0}\n{1}階の探索が可能になった。";
        /// <summary>
        /// {0} and {1} run together with no separator, so {1} must be the floor number that the
        /// floor suffix follows.
        /// </summary>
        public const string FIND_NEW_FLOOR4SNS = "Infectionプレイ中。はじめて{0}{1}階をクリアした！ #infection";
        public const string FIND_NEW_DUNGEON = "新たな情報を発見した。\n\n{0}の情報を得た。";
        public const string FIND_NEW_DUNGEON4SNS = "Infectionプレイ中。はじめて{0}をすべてクリアした！ #infection";
        public const string CLEARED_DUNGEON_NAME = "～ {0} ～";

        public const string PARAMETERUP_ARROW = "→";
        public const string LEVELUP_INFO = "{0}は成長した！";

        /// <summary>
        /// The one-crystal reward is written into these texts and the matching posting texts below,
        /// so a different reward means editing the strings too.
        /// </summary>
        public const string TWITTER_UPLOAD_INFO = "ツイートすると結晶1個がもらえます。\n\nツイートしますか？";
        public const string TWITTER_UPLOAD_NOW = "ツイート中です";
        public const string TWITTER_FINISH = "ツイートが完了しました。\n\n結晶を1個取得";
        public const string TWITTER_OFFLINE = "ツイートするためにはネット接続を行ってください。";
        public const string TWITTER_DONT_LOGIN = "Twitterへログインできませんでした。";

        public const string FACEBOOK_UPLOAD_INFO = "Facebookへ投稿すると結晶1個がもらえます。\n\n投稿しますか？";
        public const string FACEBOOK_UPLOAD_NOW = "投稿中です";
        public const string FACEBOOK_FINISH = "Facebookへ投稿が完了しました。\n\n結晶を1個取得";
        public const string FACEBOOK_OFFLINE = "Facebookへ投稿するためにはネット接続を行ってください。";
        public const string FACEBOOK_DONT_LOGIN = "Facebookへログインできませんでした。";
    }
}
