/*
 * Tests the ad, banner, native, offer-wall, promotion and more-games calls of JALDELIX by checking
 * the arguments recorded for Java. Answers come through the U3DAdResultCallback receiver or a
 * one-shot receiver. Alternatively, AndroidJavaObject.javaSide is set to return true so that the
 * boolean queries get an answer. The values each callback hands back to the game are then
 * compared.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class PushTests : PhoneTest
{
    [Fact]
    public void Ad_results_reach_the_caller_with_code_and_seconds()
    {
        var results = new List<string>();
        JALDELIX.ShowAdAndVideo(4, (ok, type, code, seconds) => results.Add(ok + " " + type + " " + code + " " + seconds));
        Assert.Equal(4, Last("showAdAndVideo")[0]);
        // OnSuccess with "1" reports type Video and 0 seconds.
        Send("U3DAdResultCallback", "OnSuccess", "1");
        JALDELIX.ShowAdAndVideo(5, (ok, type, code, seconds) => results.Add(ok + " " + type + " " + code + " " + seconds));
        // A comma-decimal culture is set before the CD answer, yet 1_30.5 still yields type 1 and
        // 30 seconds.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Send("U3DAdResultCallback", "OnCD", "1_30.5");
        // This failure adds no result, because the second request was already answered by the CD
        // message.
        Send("U3DAdResultCallback", "OnFail", "0");
        Assert.Equal(new[] { "True Video 成功 0", "False Video CD 30" }, results);

        AndroidJavaObject.javaSide = (cls, method, args) => true;
        int mark = Mark();
        Assert.True(JALDELIX.hasAdType(PushType.QUARORIOWall));
        Assert.True(JALDELIX.canPlayToday(4, PushType.Video));
        JALDELIX.SetIsVIP(true);
        // PushType.QUARORIOWall goes to Java as 3, and PushType.Video as 1.
        Assert.Equal("hasAdType(3) canPlayToday(4,1) setIsVIP(True)", Trace(mark));
    }

    [Fact]
    public void Banners_are_shown_hidden_and_resumed()
    {
        bool? shown = null;
        JALDELIX.ShowBanner(2, v => shown = v);
        // Without the flag argument, ShowBanner passes true as the second argument.
        Assert.Equal(new object[] { 2, true }, Last("showBanner").Take(2));
        Answer("showBanner", "1");
        Assert.True(shown);
        JALDELIX.ShowBanner(2, false, v => shown = v);
        Assert.Equal(false, Last("showBanner")[1]);
        Answer("showBanner", "0");
        Assert.False(shown);

        AndroidJavaObject.javaSide = (cls, method, args) => true;
        int mark = Mark();
        JALDELIX.HideBanner();
        JALDELIX.ResumeBanner();
        Assert.True(JALDELIX.HasBannerShow());
        Assert.Equal("hideBanner() resumeBanner() hasBannerShow()", Trace(mark));
    }

    [Fact]
    public void Native_ads_are_shown_centred_and_hidden()
    {
        bool? shown = null;
        JALDELIX.ShowNativeHorizontalCenter(3, 20, 150, v => shown = v, 7);
        // The centred form passes -1 in the second slot, ahead of the 20 and 150 given by the
        // caller.
        Assert.Equal(new object[] { 3, -1, 20, 150, 7 }, Last("showNative").Take(5));
        Answer("showNative", "1");
        Assert.True(shown);
        int mark = Mark();
        JALDELIX.HideNative();
        Assert.Equal("hideNative()", Trace(mark));
    }

    [Fact]
    public void Offer_wall_text_becomes_the_printf_format()
    {
        JALDELIX.SetQUARORIOWallTipsFormatAndBaisicMoneyNum("Get {0} coins", 10);
        // The {0} placeholder becomes the Java printf form %1$d.
        Assert.Equal(new object[] { "Get %1$d coins", 10 }, Last("setQUARORIOWallTipsFormatAndBaisicMoneyNum"));
        JALDELIX.SetQUARORIOWallTipsFormatAndBaisicMoneyNum("Bonus", 5);
        // Text without a placeholder gets "+ %1$d" appended.
        Assert.Equal("Bonus+ %1$d", Last("setQUARORIOWallTipsFormatAndBaisicMoneyNum")[0]);
    }

    [Fact]
    public void Promotion_entries_reach_the_game_and_a_click_reaches_java()
    {
        List<GameShowData> items = null;
        JALDELIX.GetGamePromotionData(false, 2, v => items = v);
        Assert.Equal(new object[] { false, 2 }, Last("getGamePromotionData").Take(2));
        // The entry whose id is "x" is dropped, while the string id "12" is still read. A screen
        // value of 1 makes an entry horizontal.
        Answer("getGamePromotionData", "[{\"id\":11,\"title\":\"Run\",\"url_scheme\":\"com.run\",\"download_link\":\"http://d/run\",\"screen\":1},{\"id\":\"x\"},{\"id\":\"12\",\"title\":\"Jump\"}]");
        Assert.Equal(new[] { "Run", "Jump" }, items.Select(i => i.title));
        Assert.True(items[0].isHorizontal);

        items[0].clickEvt(2);
        // A click sends the entry's id, url scheme and download link, followed by the value given
        // to clickEvt.
        Assert.Equal(new object[] { 11, "com.run", "http://d/run", 2 }, Last("callPushEvent"));
        JALDELIX.SendGamePromotionLog(2, 11);
        Assert.Equal(new object[] { 2, 11 }, Last("sendGamePromotionLog"));

        JALDELIX.GetGamePromotionData(true, 2, v => items = v);
        // A single object rather than an array still gives a list of one entry.
        Answer("getGamePromotionData", "{\"id\":13,\"title\":\"Fly\"}");
        Assert.Equal("Fly", items.Single().title);
    }

    [Fact]
    public void More_games_are_asked_of_java()
    {
        AndroidJavaObject.javaSide = (cls, method, args) => true;
        int mark = Mark();
        Assert.True(JALDELIX.canShowMoreGame());
        JALDELIX.startMoreGame();
        Assert.Equal("canShowMoreGame() startMoreGame()", Trace(mark));
    }

    [Fact]
    public void Played_video_positions_skip_bad_items_and_are_never_null()
    {
        // With no javaSide set, the result is an empty list, not null. Once Java answers, the
        // non-number "x" is skipped.
        Assert.Empty(JALDELIX.getVideoDisplayPosInfo());
        AndroidJavaObject.javaSide = (cls, method, args) => "[1,\"x\",3]";
        Assert.Equal(new[] { 1, 3 }, JALDELIX.getVideoDisplayPosInfo());
    }
}
