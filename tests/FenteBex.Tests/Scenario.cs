/*
 * Builds small game scenarios for tests as XML strings, deserializes them with XmlSerializer into
 * a GameScenario and hint list, and starts a GameManager on them. The string helpers nest inside
 * one another: statuses and actions go into locations and items, which Manager wraps in a
 * GameScenario root. The extension methods then read the active image names and feed clicks to
 * that manager. RecordingAudio stands in for the audio player and logs each play or stop request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using EscapeGameFrameWork2;
using EscapeGameFrameWork2.Hint;
using EscapeGameFrameWork2.Resource;
using EscapeGameFrameWork2.Scenario;

namespace FenteBex.Tests
{
    /// <summary>
    /// Writes small scenario XML in the shapes the Scenario/ classes fix. A status value's image
    /// resource is named like the value, so the active images tell the current values.
    /// </summary>
    static class Scn
    {
        /// <summary>values: "a* b c", the starred one initial; "b>a" gives b the DefaultValue a.</summary>
        public static string Status(string tag, string name, string values, string extra = "")
        {
            // Values are split on single spaces, one StatusContents per token; an empty string
            // still yields one token with an empty Value.
            string contents = string.Concat(values.Split(' ').Select(v =>
            {
                // The star is trimmed before the split, so "b>a*" gives Value b, DefaultValue a
                // and IsInitial true; parts after a second '>' are dropped.
                string[] vd = v.TrimEnd('*').Split('>');
                // IsInitial is tested on the untrimmed token, which still ends in the star.
                return $"<StatusContents><Value>{vd[0]}</Value><IsInitial>{(v.EndsWith("*") ? "true" : "false")}</IsInitial>" +
                       $"<ImageResourceName>{vd[0]}</ImageResourceName>{(vd.Length > 1 ? $"<DefaultValue>{vd[1]}</DefaultValue>" : "")}</StatusContents>";
            }));
            // A null name leaves out the Name element, which is how Base builds its unnamed
            // BaseStatus.
            return $"<{tag}>{(name == null ? "" : $"<Name>{name}</Name>")}{extra}<StatusContentsList>{contents}</StatusContentsList></{tag}>";
        }

        public static string Base(string values) => Status("BaseStatus", null, values);

        public static string Layer(string name, string values, string extra = "") => Status("LayerStatus", name, values, extra);

        public static string Ex(string cls, string param) => $"<Executor><Class>{cls}</Class><Parameter>{param}</Parameter></Executor>";

        public static string Act(string cls, string param, string executors, string locConds = "", string itemConds = "") =>
            $"<Action><Class>{cls}</Class>{(param == null ? "" : $"<Parameter>{param}</Parameter>")}" +
            $"<LocationConditionList>{locConds}</LocationConditionList><ItemConditionList>{itemConds}</ItemConditionList><ExecutorList>{executors}</ExecutorList></Action>";

        /// <summary>A condition; inner holds its BaseStatus, LayerStatusList, LayerStatusExList or Flag.</summary>
        public static string Cond(string tag, string name, string inner = "")
        {
            // Each list the caller left out is appended as an empty element, so every condition
            // carries both lists.
            if (!inner.Contains("<LayerStatusList>")) inner += "<LayerStatusList />";
            if (!inner.Contains("<LayerStatusExList>")) inner += "<LayerStatusExList />";
            return $"<{tag}><Name>{name}</Name>{inner}</{tag}>";
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", while XML booleans must be lowercase.
        /// </summary>
        public static string CondStatus(string tag, string name, int index, bool elseFlag, params string[] values) =>
            $"<{tag}><ElseFlag>{elseFlag.ToString().ToLower()}</ElseFlag>{(name == null ? "" : $"<Name>{name}</Name>")}<Index>{index}</Index>" +
            $"<ValueList>{string.Concat(values.Select(v => $"<Value>{v}</Value>"))}</ValueList></{tag}>";

        /// <summary>
        /// Parts are written in a fixed order: Name, then extra, base status, layers and actions.
        /// </summary>
        public static string Entity(string tag, string name, string baseStatus, string layers = "", string actions = "", string extra = "") =>
            $"<{tag}><Name>{name}</Name>{extra}{baseStatus}<LayerStatusList>{layers}</LayerStatusList><ActionList>{actions}</ActionList></{tag}>";

        public static string Loc(string name, string baseStatus, string layers = "", string actions = "", string extra = "") =>
            Entity("Location", name, baseStatus, layers, actions, extra);

        public static string Item(string name, string baseStatus, string layers = "", string actions = "", string extra = "") =>
            Entity("Item", name, baseStatus, layers, actions, extra);

        /// <summary>
        /// Each hint is "name=message"; only the first two parts are used, so a message is cut at
        /// its first '=', and a hint without '=' throws.
        /// </summary>
        public static string Hints(params string[] nameMessage) =>
            "<ArrayOfGameHintParam>" + string.Concat(nameMessage.Select(h => $"<GameHintParam><Name>{h.Split('=')[0]}</Name><Message>{h.Split('=')[1]}</Message></GameHintParam>")) + "</ArrayOfGameHintParam>";

        /// <summary>Builds a GameManager the way MainPage does, from scenario and hint XML, and resets it.</summary>
        public static GameManager Manager(string locations, string items = "", string hints = "<ArrayOfGameHintParam />", string lang = "en", IGameAudioPlayer audio = null)
        {
            string xml = $"<GameScenario><Version>1</Version><LocationList>{locations}</LocationList><ItemList>{items}</ItemList></GameScenario>";
            var scenario = (GameScenario)new XmlSerializer(typeof(GameScenario)).Deserialize(new StringReader(xml));
            var hintList = (List<GameHintParam>)new XmlSerializer(typeof(List<GameHintParam>)).Deserialize(new StringReader(hints));
            // Every ImageResourceName anywhere in the scenario becomes an image resource whose Uri
            // is its own name; Distinct is needed because ToDictionary throws on a name used by
            // several statuses.
            var images = Regex.Matches(xml, "<ImageResourceName>(.*?)</ImageResourceName>").Select(m => m.Groups[1].Value).Distinct()
                .ToDictionary(n => n, n => new GameResourceParam { Name = n, Type = GameResourceType.Image, Uri = n });
            // Without an audio player a fresh RecordingAudio is used, so the calls are still
            // logged.
            var mgr = new GameManager(lang, scenario, images, audio ?? new RecordingAudio(), hintList);
            // The reset puts every status on its initial value before the test sees the manager.
            mgr.OnResetRequired();
            return mgr;
        }

        public static string Image(this GameManager mgr) => mgr.ActiveBaseStatusImageInfo.Name;

        /// <summary>
        /// Active layer image names joined by commas; empty when no layer image is active.
        /// </summary>
        public static string Layers(this GameManager mgr) => string.Join(",", mgr.ActiveLayerStatusImageInfoArray.Select(r => r.Name));

        /// <summary>
        /// Sends the click with a null sender, as if it came from the scene view.
        /// </summary>
        public static void Click(this GameManager mgr, double x, double y) => mgr.OnActiveImagePointAndClick(null, new EscapeGameFrameWork2.Event.GamePointAndClickEventArgs(x, y));
    }

    /// <summary>Records what the framework asks of the audio player.</summary>
    class RecordingAudio : IGameAudioPlayer
    {
        /// <summary>
        /// Entries are added in call order, such as "bgm:play" or "se:" followed by the sound's
        /// name.
        /// </summary>
        public List<string> Played = new List<string>();
        public bool IsBgmMuted { get; set; }
        public bool IsSeMuted { get; set; }
        public double BgmVolume { get; set; }
        public double SeVolume { get; set; }
        /// <summary>
        /// The volume range is fixed at 0 to 1 with 0.5 as default.
        /// </summary>
        public double MaxVolume => 1.0;
        public double MinVolume => 0.0;
        public double DefaultVolume => 0.5;
        /// <summary>
        /// Preparing and initializing do nothing here, so only play and stop requests show up in
        /// Played.
        /// </summary>
        public void PrepareBgmResource(string resourcePath) { }
        public void PrepareSeResource(string name, string resourcePath) { }
        public void Initialize() { }
        public void PlayBgm() => Played.Add("bgm:play");
        public void StopBgm() => Played.Add("bgm:stop");
        public void PlaySe(string name) => Played.Add("se:" + name);
    }
}
