/*
 * Holds a third-party user's profile, builds it from a deserialized JSON dictionary and renders it
 * as readable text.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 三方用户实体类，存放用户信息
/// 支持过Facebook，Google，Slack
/// </summary>
public class ThirdUser
{
	/// <summary>
	/// 用户ID
	/// </summary>
    public string id;

	/// <summary>
	/// 昵称
	/// </summary>
    public string name;

	/// <summary>
	/// 性别
	/// </summary>
    public string gender;

	/// <summary>
	/// 地区
	/// </summary>
    public string locale;

	/// <summary>
	/// 头像
	/// </summary>
    public string avatar;
    public int score;

	/// <summary>
	/// 解析用户数据
	/// </summary>
	/// <returns>The parse.</returns>
	/// <param name="data">Data.</param>
    public static ThirdUser Parse(Dictionary<string, object> data)
    {
        if (data == null)
            return null;

        ThirdUser user = new ThirdUser();

        // Each missing key yields "" for its field.
        user.id = data.ContainsKey("id") ? data["id"].ToString() : "";
        user.name = data.ContainsKey("name") ? data["name"].ToString() : "";
        user.gender = data.ContainsKey("gender") ? data["gender"].ToString() : "";
        user.locale = data.ContainsKey("locale") ? data["locale"].ToString() : "";
        // A missing score parses "0". A value that is not a plain integer also leaves 0, e.g.
        // "12.5" gives 0, since int.TryParse rejects decimals.
        int.TryParse(data.ContainsKey("score") ? data["score"].ToString() : "0", out user.score);
        // The avatar is read from the "icon" key, not "avatar".
        user.avatar = data.ContainsKey("icon") ? data["icon"].ToString() : "";

        return user;
    }

	/// <summary>
	/// 打印用户信息
	/// </summary>
	/// <returns>User's ToString</returns>
    public override string ToString()
    {
        // Builds six "key=value" lines, each ending in a newline, starting with "id=" and ending
        // with "avatar=".
        StringBuilder builder = new StringBuilder();
        builder.AppendLine("id=" + id);
        builder.AppendLine("name=" + name);
        builder.AppendLine("gender=" + gender);
        builder.AppendLine("locale=" + locale);
        builder.AppendLine("score=" + score);
        builder.AppendLine("avatar=" + avatar);
        return builder.ToString();
    }
}
