/*
 * Tests the purchase flow of JALDELIX against the four pay items that PhoneTest puts in the scene.
 * Each test starts a charge, a subscription upgrade or a monthly-card check. It plays the store by
 * sending OnSuccess or OnFail to the U3DPayCallback receiver, or by answering a one-shot receiver.
 * It then reads the recorded Java calls through Mark, Trace and Last. The charge log is checked as
 * an exact sequence of setter calls, and the pay totals as sums of item prices.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PaymentTests : PhoneTest
{
    [Fact]
    public void A_charge_succeeds_only_when_the_store_says_so_and_is_logged()
    {
        bool? paid = null;
        JALDELIX.DoCharge(1, true, 7, 2, ok => paid = ok);
        Assert.Equal("gems_small", Last("doCharge")[0]);
        // A success for another product leaves the callback unanswered, so the pending charge is
        // matched by its store name.
        Send("U3DPayCallback", "OnSuccess", "gems_big");
        Assert.Null(paid);

        // The mark is taken only now, so the trace shows the log is sent on the matching success.
        // In hero id 1_7, the 1 comes from the true flag and the 7 from the hero. Level 9 and max
        // level 12 come from Game.GetGameLevel, and path 2 is the fourth argument.
        int mark = Mark();
        Send("U3DPayCallback", "OnSuccess", "gems_small");
        Assert.True(paid);
        Assert.Equal("initLogT(3) setChargeId(1) setChargeHeroId(1_7) setChargeMoney(0.99) setChargeLevel(9) setChargePath(2) setChargeMaxLevel(12) sendLog(3)", Trace(mark));
    }

    [Fact]
    public void A_failed_charge_answers_false_and_is_logged()
    {
        bool? paid = null;
        JALDELIX.DoCharge(2, false, 7, 2, ok => paid = ok);
        int mark = Mark();
        Send("U3DPayCallback", "OnFail", "{\"goodsId\":\"gems_big\",\"msg\":\"cancelled\"}");
        Assert.False(paid);
        // With the flag false the hero id starts with 4, and the OnFail JSON names the product by
        // its goodsId.
        Assert.Contains("setChargeHeroId(4_7) setChargeMoney(4.99)", Trace(mark));
    }

    [Fact]
    public void An_unknown_id_or_the_editor_answers_false_without_asking_the_store()
    {
        var answers = new List<bool>();
        int mark = Mark();
        JALDELIX.DoCharge(99, true, 7, 2, answers.Add);
        // Id 99 has no pay item, so the log carries money 0 and the answer is false. The editor
        // call also answers false, and neither call reaches doCharge.
        Assert.Equal("initLogT(3) setChargeId(99) setChargeHeroId(1_7) setChargeMoney(0) setChargeLevel(9) setChargePath(2) setChargeMaxLevel(12) sendLog(3)", Trace(mark));
        Application.isEditor = true;
        JALDELIX.DoCharge(1, true, 7, 2, answers.Add);
        Assert.Equal(new[] { false, false }, answers);
        Assert.DoesNotContain("doCharge", Trace(mark));
    }

    [Fact]
    public void A_subscription_upgrade_asks_with_both_store_names()
    {
        bool? paid = null;
        JALDELIX.upgardeChargeTo(4, 3, 7, 2, ok => paid = ok);
        // The names are sent in reverse argument order: id 3's name first, then id 4's. A success
        // for the new name answers true.
        Assert.Equal(new object[] { "month_card", "month_card_plus" }, Last("upgradeCharge"));
        Send("U3DPayCallback", "OnSuccess", "month_card_plus");
        Assert.True(paid);
    }

    [Fact]
    public void Monthly_cards_are_valid_only_as_java_answers()
    {
        bool? valid = null;
        JALDELIX.CheckMonthValidate(3, v => valid = v);
        Assert.Equal("month_card", Last("checkMonthValidate")[0]);
        Answer("checkMonthValidate", "0");
        Assert.False(valid);

        List<int> ids = null;
        JALDELIX.CheckMulMonthValidate(new List<int> { 3, 4 }, v => ids = v);
        // Several ids go to Java as one JSON array of store names, and the names Java returns are
        // mapped back to charge ids, so month_card_plus gives 4.
        Assert.Equal("[\"month_card\",\"month_card_plus\"]", Last("checkMulMonthValidate")[0]);
        Answer("checkMulMonthValidate", "[\"month_card_plus\"]");
        Assert.Equal(new[] { 4 }, ids);
    }

    [Fact]
    public void Pay_totals_add_successful_charges_and_today_starts_again_each_day()
    {
        float total = JALDELIX.TotalPay;
        // A stored pay day in the past makes TodayPay start again at 0.
        PlayerPrefs.SetString("JALDELIX_PayDay", "2000-01-01");
        Assert.Equal(0, JALDELIX.TodayPay);

        JALDELIX.DoCharge(1, true, 7, 2, null);
        Send("U3DPayCallback", "OnSuccess", "gems_small");
        JALDELIX.DoCharge(2, true, 7, 2, null);
        Send("U3DPayCallback", "OnSuccess", "gems_big");
        // A null callback is accepted. The totals are compared to three decimals because they are
        // float sums.
        Assert.Equal(total + 0.99f + 4.99f, JALDELIX.TotalPay, 3);
        Assert.Equal(0.99f + 4.99f, JALDELIX.TodayPay, 3);
        Assert.Equal(JALDELIX.TotalPay, PlayerPrefs.GetFloat("JALDELIX_TotalPay", 0));
    }
}
