// Stands in for the Codebeamer server: the in-memory projects, trackers (fields, schema, root children), items
// (fields, parent, ordered children, locks, attachments, versions), associations and users, with the REST routes (v3)
// over them. Answers use the JSON shapes of the REST API, references carry their "type" discriminator.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CodebeamerServer
{
    public class Store
    {
        private class Item
        {
            public int Id;
            public int TrackerId;
            public int? ParentId;
            public JObject Data;                                  // name, description, status, customFields, ...
            public readonly List<int> Children = new List<int>();
            public readonly List<JObject> Versions = new List<JObject>();
            public readonly List<JObject> Attachments = new List<JObject>();
            public JObject Lock;                                  // user, expiresAt, hard
            public int LockUserId;
            public DateTime LockUntil;
        }

        private static readonly string[] BuiltIn = { "name", "description", "descriptionFormat", "status", "priority", "categories", "assignedTo", "storyPoints", "versions" };

        private readonly object _sync = new object();
        private readonly JObject _data;
        private readonly Dictionary<int, JObject> _trackers;
        private readonly Dictionary<int, List<int>> _trackerRoots = new Dictionary<int, List<int>>();
        private readonly Dictionary<int, Item> _items = new Dictionary<int, Item>();
        private readonly Dictionary<int, JObject> _associations = new Dictionary<int, JObject>();
        private int _nextId;

        private Store(JObject data)
        {
            _data = data;
            _trackers = data["trackers"].Children<JObject>().ToDictionary(t => (int)t["id"]);
            foreach (var id in _trackers.Keys)
                _trackerRoots[id] = new List<int>();
            var now = DateTime.UtcNow;
            var admin = (JObject)Users.First();
            foreach (JObject seed in data["items"] ?? new JArray())
            {
                var item = new Item { Id = (int)seed["id"], TrackerId = (int)seed["trackerId"], ParentId = (int?)seed["parentId"] };
                item.Data = new JObject(seed.Properties().Where(p => p.Name != "id" && p.Name != "trackerId" && p.Name != "parentId"));
                Stamp(item, admin, now, created: true);
                _items.Add(item.Id, item);
                (item.ParentId == null ? _trackerRoots[item.TrackerId] : _items[item.ParentId.Value].Children).Add(item.Id);
            }
            _nextId = Math.Max(2000, _items.Keys.DefaultIfEmpty(0).Max() + 1);
        }

        public static Store Load(string file) => new Store(JObject.Parse(File.ReadAllText(file)));

        private IEnumerable<JToken> Users => _data["users"];

        public JObject FindUser(string name, string password)
            => Users.OfType<JObject>().FirstOrDefault(u => (string)u["name"] == name && (string)u["password"] == password);

        public JObject FindUserByToken(string token)
            => Users.OfType<JObject>().FirstOrDefault(u => (string)u["token"] == token);

        #region references and shapes

        private static JObject Ref(string type, int id, string name) => new JObject { ["id"] = id, ["name"] = name, ["type"] = type };

        private static JObject UserRef(JObject user) => new JObject { ["id"] = user["id"], ["name"] = user["name"], ["email"] = user["email"], ["type"] = "UserReference" };

        private JObject TrackerRef(int id) => Ref("TrackerReference", id, (string)Tracker(id)["name"]);

        private JObject ProjectRef(int id) => Ref("ProjectReference", id, (string)Project(id)["name"]);

        private JObject ItemRef(Item item) => Ref("TrackerItemReference", item.Id, (string)item.Data["name"]);

        private JObject Project(int id)
            => _data["projects"].OfType<JObject>().FirstOrDefault(p => (int)p["id"] == id) ?? throw new HttpError(404, "Project is not found.");

        private JObject Tracker(int id) => _trackers.TryGetValue(id, out var t) ? t : throw new HttpError(404, "Tracker is not found.");

        private Item GetItem(int id) => _items.TryGetValue(id, out var i) ? i : throw new HttpError(404, "Tracker item is not found.");

        /// <summary>
        /// Removes the item and everything below it; answers with the item as it was.
        /// </summary>
        private JObject Delete(Item item)
        {
            var json = ItemJson(item);
            (item.ParentId == null ? _trackerRoots[item.TrackerId] : _items[item.ParentId.Value].Children).Remove(item.Id);
            foreach (var id in Subtree(item).ToList()) _items.Remove(id);
            return json;
        }

        private IEnumerable<int> Subtree(Item item) => new[] { item.Id }.Concat(item.Children.SelectMany(c => Subtree(_items[c])));

        private JObject TrackerType(int id)
        {
            var type = _data["trackerTypes"].OfType<JObject>().FirstOrDefault(t => (int)t["id"] == id);
            return type == null ? null : Ref("TrackerTypeReference", id, (string)type["name"]);
        }

        /// <summary>
        /// The key name is the tracker name upper-cased, and version and description format are
        /// fixed values here; the real server answers the key, version and format stored with the
        /// tracker.
        /// </summary>
        private JObject TrackerJson(int id)
        {
            var t = Tracker(id);
            return new JObject
            {
                ["id"] = id, ["name"] = t["name"], ["description"] = t["description"], ["descriptionFormat"] = "PlainText", ["version"] = 1,
                ["project"] = ProjectRef((int)t["projectId"]), ["type"] = TrackerType((int)t["typeId"]), ["keyName"] = ((string)t["name"]).ToUpperInvariant(),
            };
        }

        private JArray Schema(int trackerId) => new JArray(((JArray)Tracker(trackerId)["fields"]).Select(f => f.DeepClone()));

        private JObject ItemJson(Item item)
        {
            var json = (JObject)item.Data.DeepClone();
            json["id"] = item.Id;
            json["tracker"] = TrackerRef(item.TrackerId);
            json["typeName"] = TrackerType((int)_trackers[item.TrackerId]["typeId"])?["name"];
            if (item.ParentId != null) json["parent"] = ItemRef(_items[item.ParentId.Value]);
            json["children"] = new JArray(item.Children.Select(c => ItemRef(_items[c])));
            var siblings = item.ParentId == null ? _trackerRoots[item.TrackerId] : _items[item.ParentId.Value].Children;
            json["ordinal"] = siblings.IndexOf(item.Id);
            return json;
        }

        private static JObject Page(string key, IEnumerable<JToken> all, int? page, int? pageSize)
        {
            var list = all.ToList();
            int p = Math.Max(page ?? 1, 1), size = Math.Max(pageSize ?? 25, 1);
            return new JObject
            {
                ["page"] = p, ["pageSize"] = size, ["total"] = list.Count,
                [key] = new JArray(list.Skip((p - 1) * size).Take(size)),
            };
        }

        #endregion

        public JToken Dispatch(Request r)
        {
            lock (_sync)
            {
                var s = r.Segments;
                if (s.Length < 2 || s[0] != "v3") throw new HttpError(404, "Not found");
                var route = r.Method + " " + string.Join("/", s.Skip(1).Select(x => int.TryParse(x, out _) ? "#" : x));
                int N(int i) => int.Parse(s[i]);
                switch (route)
                {
                    // This answers every user in one page, with page and pageSize set to the full
                    // count, and ignores any page parameters; the real REST API pages the user
                    // list.
                    case "GET users":
                        return new JObject { ["page"] = 1, ["pageSize"] = Users.Count(), ["total"] = Users.Count(), ["users"] = new JArray(Users.OfType<JObject>().Select(UserRef)) };
                    case "GET users/findByName":
                        return UserRef(Users.OfType<JObject>().FirstOrDefault(u => (string)u["name"] == r.Query["name"]) ?? throw new HttpError(404, "User is not found."));
                    case "GET projects":
                        return new JArray(_data["projects"].Select(p => ProjectRef((int)p["id"])));
                    case "GET projects/#":
                        return ProjectRef(N(2));
                    case "GET projects/#/trackers":
                        Project(N(2));
                        return new JArray(_trackers.Values.Where(t => (int)t["projectId"] == N(2)).Select(t => TrackerRef((int)t["id"])));
                    case "GET streams":
                        return new JArray(_data["streams"].Where(x => r.QueryInt("projectId") == null || x["projects"].Values<int>().Contains(r.QueryInt("projectId").Value))
                            .Select(x => new JObject { ["id"] = x["id"], ["name"] = x["name"] }));
                    case "GET streams/#/projects/details":
                        return new JArray(Stream(N(2))["projects"].Values<int>().Select(p => new JObject { ["id"] = p, ["name"] = Project(p)["name"], ["workingSetId"] = Project(p)["workingSetId"] }));
                    case "GET streams/#/trackers/#/variant":
                        var variant = (int?)Stream(N(2))["trackerVariants"]?[s[4]] ?? throw new HttpError(404, "Tracker is not found.");
                        return new JObject { ["id"] = variant, ["name"] = Tracker(variant)["name"] };
                    case "GET trackers/#":
                        return TrackerJson(N(2));
                    case "GET trackers/tree":
                        return TrackerTree(r.QueryInt("projectId") ?? throw new HttpError(400, "projectId is required"));
                    case "GET trackers/#/schema":
                        return Schema(N(2));
                    case "GET trackers/#/fields":
                        return new JArray(Schema(N(2)).Select(f => Ref("FieldReference", (int)f["id"], (string)f["name"])));
                    case "GET trackers/#/fields/permissions":
                        // No permission model here: every user may write every field of the schema.
                        return new JObject { ["fields"] = new JArray(Schema(N(2)).Select(f => new JObject { ["fieldId"] = f["id"], ["name"] = f["name"], ["permission"] = "Write" })) };
                    case "GET trackers/#/fields/#":
                        return Schema(N(2)).FirstOrDefault(f => (int)f["id"] == N(4)) ?? throw new HttpError(404, "Field is not found.");
                    case "GET tracker/#/configuration":
                        return new JObject { ["tracker"] = TrackerRef(N(2)), ["fields"] = Schema(N(2)) };
                    case "GET trackers/types":
                        return new JArray(_data["trackerTypes"].Select(t => TrackerType((int)t["id"])));
                    // Baselines always come back as an empty page of 25 here, whatever the tracker
                    // holds and whatever page is asked for; the real server lists the baselines
                    // made for the tracker.
                    case "GET trackers/#/baselines":
                        Tracker(N(2));
                        return Page("references", new JArray(), 1, 25);
                    case "GET trackers/#/children":
                        Tracker(N(2));
                        return Page("itemRefs", _trackerRoots[N(2)].Select(i => ItemRef(_items[i])), r.QueryInt("page"), r.QueryInt("pageSize"));
                    case "GET items/#/children":
                        return Page("itemRefs", GetItem(N(2)).Children.Select(i => ItemRef(_items[i])), r.QueryInt("page"), r.QueryInt("pageSize"));
                    case "POST trackers/#/children":
                        Tracker(N(2));
                        return Move(GetItem((int)r.Json["id"]), N(2), null, r.User);
                    case "POST items/#/children":
                        return Move(GetItem((int)r.Json["id"]), GetItem(N(2)).TrackerId, N(2), r.User);
                    case "PUT trackers/#/children":
                        Tracker(N(2));
                        return Reorder(_trackerRoots[N(2)], N(2), null, r);
                    case "PUT items/#/children":
                        return Reorder(GetItem(N(2)).Children, GetItem(N(2)).TrackerId, N(2), r);
                    case "GET items/query":
                        return Page("items", Query(r.Query.TryGetValue("queryString", out var q) ? q : null).Select(ItemJson), r.QueryInt("page"), r.QueryInt("pageSize"));
                    case "POST items/query":
                        var body = (JObject)r.Json;
                        return Page("items", Query((string)body?["queryString"]).Select(ItemJson), r.QueryInt("page") ?? (int?)body?["page"], r.QueryInt("pageSize") ?? (int?)body?["pageSize"]);
                    case "GET items/#":
                        return GetVersion(GetItem(N(2)), r.QueryInt("version"));
                    case "POST trackers/#/items":
                        return Create(N(2), (JObject)r.Json ?? throw new HttpError(400, "Tracker item is required"), r);
                    case "PUT items/#/fields":
                        return UpdateFields(GetItem(N(2)), (JObject)r.Json, r);
                    case "PUT items/#":
                        return UpdateItem(GetItem(N(2)), (JObject)r.Json, r);
                    case "DELETE items/#":
                        return Delete(GetItem(N(2)));
                    case "GET items/#/lock":
                        return CurrentLock(GetItem(N(2)));
                    case "PUT items/#/lock":
                        return SetLock(GetItem(N(2)), (JObject)r.Json, r.User);
                    case "DELETE items/#/lock":
                        return ReleaseLock(GetItem(N(2)), r.User);
                    case "GET items/#/attachments":
                        var fileName = r.Query.TryGetValue("fileName", out var fn) ? fn : null;
                        return Page("attachments", GetItem(N(2)).Attachments.Where(a => fileName == null || (string)a["name"] == fileName).Select(MetaOf), 1, 500);
                    case "POST items/#/attachments":
                        return Attach(GetItem(N(2)), r);
                    case "GET items/#/attachments/#":
                        return MetaOf(Attachment(GetItem(N(2)), N(4)));
                    case "DELETE items/#/attachments/#":
                        var item = GetItem(N(2));
                        var attachment = Attachment(item, N(4));
                        CheckLock(item, r.User);
                        item.Attachments.Remove(attachment);
                        return MetaOf(attachment);
                    case "POST associations":
                        return Associate((JObject)r.Json, r.User);
                    case "GET associations/#":
                        return _associations.TryGetValue(N(2), out var a) ? a : throw new HttpError(404, "Association is not found.");
                    case "DELETE associations/#":
                        if (!_associations.TryGetValue(N(2), out var removed)) throw new HttpError(404, "Association is not found.");
                        _associations.Remove(N(2));
                        return removed;
                    default:
                        throw new HttpError(404, $"No route for {r.Method} /{string.Join("/", s)}");
                }
            }
        }

        private JObject Stream(int id)
            => _data["streams"].OfType<JObject>().FirstOrDefault(x => (int)x["id"] == id) ?? throw new HttpError(404, "Stream is not found.");

        /// <summary>
        /// One folder per tracker type holding the project's trackers of that type.
        /// </summary>
        private JArray TrackerTree(int projectId)
        {
            Project(projectId);
            return new JArray(_trackers.Values.Where(t => (int)t["projectId"] == projectId).GroupBy(t => (int)t["typeId"]).Select(g => new JObject
            {
                ["text"] = TrackerType(g.Key)?["name"], ["isFolder"] = true,
                ["children"] = new JArray(g.Select(t => new JObject { ["text"] = t["name"], ["trackerId"] = t["id"], ["isFolder"] = false })),
            }));
        }

        #region items

        private void Stamp(Item item, JObject user, DateTime now, bool created = false)
        {
            if (created)
            {
                item.Data["createdAt"] = now;
                item.Data["createdBy"] = UserRef(user);
                item.Data["version"] = 1;
            }
            else
            {
                item.Data["version"] = (int)item.Data["version"] + 1;
            }
            item.Data["modifiedAt"] = now;
            item.Data["modifiedBy"] = UserRef(user);
            item.Versions.Add((JObject)item.Data.DeepClone());
        }

        private JObject GetVersion(Item item, int? version)
        {
            var json = ItemJson(item);
            if (version == null || version == (int)item.Data["version"]) return json;
            var old = item.Versions.FirstOrDefault(v => (int)v["version"] == version) ?? throw new HttpError(404, $"Version {version} of tracker item is not found.");
            foreach (var property in old.Properties()) json[property.Name] = property.Value.DeepClone();
            return json;
        }

        private JObject Create(int trackerId, JObject body, Request r)
        {
            Tracker(trackerId);
            var parentId = r.QueryInt("parentItemId") ?? (int?)body["parent"]?["id"];
            if (parentId != null && GetItem(parentId.Value).TrackerId != trackerId)
                throw new HttpError(400, "Parent item is in another tracker.");
            if (string.IsNullOrEmpty((string)body["name"]))
                throw new HttpError(400, "Summary is required.");
            var item = new Item { Id = _nextId++, TrackerId = trackerId, ParentId = parentId, Data = new JObject() };
            foreach (var name in BuiltIn.Append("customFields"))
                if (body[name] != null) item.Data[name] = body[name].DeepClone();
            NameCustomFields(item);
            Stamp(item, r.User, DateTime.UtcNow, created: true);
            _items.Add(item.Id, item);
            var siblings = parentId == null ? _trackerRoots[trackerId] : _items[parentId.Value].Children;
            var reference = r.QueryInt("referenceItemId");
            var at = reference == null ? -1 : siblings.IndexOf(reference.Value);
            var position = r.Query.TryGetValue("position", out var p) ? p : null;
            if (at < 0) siblings.Add(item.Id);
            else siblings.Insert(string.Equals(position, "BEFORE", StringComparison.OrdinalIgnoreCase) ? at : at + 1, item.Id);
            return ItemJson(item);
        }

        /// <summary>
        /// Custom field values carry the name of their field, as the schema of the tracker has it.
        /// </summary>
        private void NameCustomFields(Item item)
        {
            var schema = Schema(item.TrackerId);
            foreach (var value in item.Data["customFields"] as JArray ?? new JArray())
            {
                var field = schema.FirstOrDefault(f => (int)f["id"] == (int?)value["fieldId"]) ?? throw new HttpError(400, $"Field {value["fieldId"]} is not in the tracker.");
                value["name"] = field["name"];
            }
        }

        /// <summary>
        /// Each field value goes to the item property the schema names in "trackerItemField", else into the custom
        /// fields (replacing the value of the same field).
        /// </summary>
        private JObject UpdateFields(Item item, JObject body, Request r)
        {
            CheckLock(item, r.User);
            var schema = Schema(item.TrackerId);
            foreach (JObject value in (JArray)body?["fieldValues"] ?? new JArray())
            {
                var fieldId = (int?)value["fieldId"] ?? throw new HttpError(400, "fieldId is required.");
                var field = schema.FirstOrDefault(f => (int)f["id"] == fieldId) ?? throw new HttpError(400, $"Field {fieldId} is not in the tracker.");
                var property = (string)field["trackerItemField"];
                if (property == "id") throw new HttpError(400, "Field ID is read only.");
                if (property != null)
                {
                    var v = value["value"] ?? value["values"];
                    item.Data[property] = v is JArray list && property == "status" ? list.FirstOrDefault() : v?.DeepClone();
                }
                else
                {
                    var custom = item.Data["customFields"] as JArray ?? (JArray)(item.Data["customFields"] = new JArray());
                    custom.Where(c => (int?)c["fieldId"] == fieldId).ToList().ForEach(c => c.Remove());
                    var copy = (JObject)value.DeepClone();
                    copy["name"] = field["name"];
                    custom.Add(copy);
                }
            }
            var quiet = r.Query.TryGetValue("quietMode", out var q) && q == "true";
            if (quiet) item.Versions[item.Versions.Count - 1] = (JObject)item.Data.DeepClone();
            else Stamp(item, r.User, DateTime.UtcNow);
            return ItemJson(item);
        }

        private JObject UpdateItem(Item item, JObject body, Request r)
        {
            CheckLock(item, r.User);
            foreach (var name in BuiltIn.Append("customFields"))
                if (body?[name] != null) item.Data[name] = body[name].DeepClone();
            NameCustomFields(item);
            Stamp(item, r.User, DateTime.UtcNow);
            return ItemJson(item);
        }

        /// <summary>
        /// Makes the item the last child of the tracker root or of another item of the same tracker.
        /// </summary>
        private JObject Move(Item item, int trackerId, int? parentId, JObject user)
        {
            if (item.TrackerId != trackerId) throw new HttpError(400, "Item is in another tracker.");
            for (var p = parentId; p != null; p = _items[p.Value].ParentId)
                if (p == item.Id) throw new HttpError(400, "An item cannot be moved below itself.");
            CheckLock(item, user);
            (item.ParentId == null ? _trackerRoots[item.TrackerId] : _items[item.ParentId.Value].Children).Remove(item.Id);
            item.ParentId = parentId;
            (parentId == null ? _trackerRoots[trackerId] : _items[parentId.Value].Children).Add(item.Id);
            return ItemRef(item);
        }

        /// <summary>
        /// The listed items become the children in the given order (moved here if needed); earlier children not listed
        /// follow in their old order.
        /// </summary>
        private JObject Reorder(List<int> children, int trackerId, int? parentId, Request r)
        {
            var listed = ((JArray)r.Json?["children"] ?? throw new HttpError(400, "children is required")).Select(c => (int)c["id"]).ToList();
            foreach (var id in listed)
                if (!children.Contains(id)) Move(GetItem(id), trackerId, parentId, r.User);
            var rest = children.Where(c => !listed.Contains(c)).ToList();
            children.Clear();
            children.AddRange(listed.Distinct().Concat(rest));
            return Page("itemRefs", children.Select(i => ItemRef(_items[i])), 1, r.QueryInt("resultPageSize") ?? 25);
        }

        /// <summary>
        /// This understands only a small part of cbQL: ORs of ANDs of "id IN" lists for tracker,
        /// item or project, and equality of a named custom field within one tracker. Any other
        /// condition answers 400, while the real server accepts the full query language, including
        /// conditions on built-in fields such as status.
        /// </summary>
        private IEnumerable<Item> Query(string cbql)
        {
            if (string.IsNullOrWhiteSpace(cbql)) throw new HttpError(400, "queryString is required");
            var any = SplitTop(cbql, "OR").Select(or => SplitTop(or, "AND").Select(Condition).ToList()).ToList();
            return _items.Values.Where(i => any.Any(all => all.All(c => c(i)))).OrderBy(i => i.Id).ToList();
        }

        private static List<string> SplitTop(string text, string word)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                else if (!quoted && depth == 0 && string.Compare(text, i, " " + word + " ", 0, word.Length + 2, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + word.Length + 2;
                    i = start - 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts.Select(p => p.Trim()).ToList();
        }

        private static readonly Regex InList = new Regex(@"^(tracker|item|project)\.id\s+IN\s*\(([\d\s,]*)\)$", RegexOptions.IgnoreCase);
        private static readonly Regex FieldEquals = new Regex(@"^'(\d+)\.([^']+)'\s*=\s*'([^']*)'$");

        private Func<Item, bool> Condition(string text)
        {
            text = text.Trim();
            while (text.StartsWith("(") && text.EndsWith(")")) text = text.Substring(1, text.Length - 2).Trim();
            var m = InList.Match(text);
            if (m.Success)
            {
                var ids = new HashSet<int>(m.Groups[2].Value.Split(',').Where(x => x.Trim().Length > 0).Select(x => int.Parse(x.Trim())));
                switch (m.Groups[1].Value.ToLowerInvariant())
                {
                    case "tracker": return i => ids.Contains(i.TrackerId);
                    case "item": return i => ids.Contains(i.Id);
                    default: return i => ids.Contains((int)_trackers[i.TrackerId]["projectId"]);
                }
            }
            m = FieldEquals.Match(text);
            if (m.Success)
            {
                int trackerId = int.Parse(m.Groups[1].Value);
                string field = m.Groups[2].Value, value = m.Groups[3].Value;
                return i => i.TrackerId == trackerId && (i.Data["customFields"] as JArray ?? new JArray())
                    .Any(c => (string)c["name"] == field && (string)c["value"] == value);
            }
            throw new HttpError(400, $"Unsupported cbQL condition: {text}");
        }

        #endregion

        #region locks, attachments, associations

        private bool LockedByOther(Item item, JObject user) => item.Lock != null && item.LockUntil > DateTime.UtcNow && item.LockUserId != (int)user["id"];

        private void CheckLock(Item item, JObject user)
        {
            if (LockedByOther(item, user))
                throw new HttpError(423, $"Tracker item {item.Id} is locked by {item.Lock["user"]["name"]}.");
        }

        private JObject CurrentLock(Item item) => item.Lock != null && item.LockUntil > DateTime.UtcNow ? item.Lock : null;

        /// <summary>
        /// Duration as "H:mmh" (or "Nh"/"Nm"); a lock of another user answers 423.
        /// </summary>
        private JObject SetLock(Item item, JObject body, JObject user)
        {
            CheckLock(item, user);
            var duration = (string)body?["duration"] ?? "1:00h";
            var m = Regex.Match(duration, @"^(?:(\d+):(\d{1,2})h|(\d+)h|(\d+)m)$");
            if (!m.Success) throw new HttpError(400, $"Invalid lock duration '{duration}'.");
            var span = m.Groups[1].Success ? new TimeSpan(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), 0)
                : m.Groups[3].Success ? TimeSpan.FromHours(int.Parse(m.Groups[3].Value)) : TimeSpan.FromMinutes(int.Parse(m.Groups[4].Value));
            item.LockUntil = DateTime.UtcNow + span;
            item.LockUserId = (int)user["id"];
            item.Lock = new JObject { ["user"] = UserRef(user), ["expiresAt"] = item.LockUntil, ["hard"] = (bool?)body?["hard"] ?? false };
            return null;
        }

        private JObject ReleaseLock(Item item, JObject user)
        {
            CheckLock(item, user);
            item.Lock = null;
            return null;
        }

        private static JObject MetaOf(JObject attachment) => new JObject(attachment.Properties().Where(p => p.Name != "content"));

        private JObject Attachment(Item item, int id)
            => item.Attachments.FirstOrDefault(a => (int)a["id"] == id) ?? throw new HttpError(404, "Attachment is not found.");

        /// <summary>
        /// Multipart upload: every file part becomes an attachment of the item.
        /// </summary>
        private JArray Attach(Item item, Request r)
        {
            CheckLock(item, r.User);
            var boundary = Regex.Match(r.ContentType ?? "", "boundary=\"?([^\";]+)\"?").Groups[1].Value;
            if (boundary.Length == 0) throw new HttpError(415, "multipart/form-data expected");
            var result = new JArray();
            foreach (var (headers, content) in Multipart(r.Body, boundary))
            {
                var fileName = Regex.Match(headers, "filename=\"([^\"]*)\"").Groups[1].Value;
                if (!Regex.IsMatch(headers, "name=\"attachments\"")) continue;
                var attachment = new JObject
                {
                    ["id"] = _nextId++, ["name"] = fileName.Length > 0 ? fileName : "attachment", ["size"] = content.Length, ["version"] = 1,
                    ["sha512"] = BitConverter.ToString(System.Security.Cryptography.SHA512.Create().ComputeHash(content)).Replace("-", "").ToLowerInvariant(),
                    ["modifiedAt"] = DateTime.UtcNow, ["modifiedBy"] = UserRef(r.User), ["type"] = "Attachment", ["content"] = Convert.ToBase64String(content),
                };
                item.Attachments.Add(attachment);
                result.Add(MetaOf(attachment));
            }
            if (result.Count == 0) throw new HttpError(400, "No part 'attachments' in the upload.");
            return result;
        }

        private static IEnumerable<(string headers, byte[] content)> Multipart(byte[] body, string boundary)
        {
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(body);
            foreach (var part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                var split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                var content = part.Substring(split + 4);
                if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                yield return (part.Substring(0, split), Encoding.GetEncoding("ISO-8859-1").GetBytes(content));
            }
        }

        private JObject Associate(JObject body, JObject user)
        {
            var from = GetItem((int?)body?["from"]?["id"] ?? throw new HttpError(400, "from is required"));
            // An association points to another item or, as a hyperlink, to a URL.
            var url = (string)body["url"];
            var toId = (int?)body["to"]?["id"];
            if (toId == null && string.IsNullOrEmpty(url)) throw new HttpError(400, "to or url is required");
            var association = new JObject
            {
                ["id"] = _nextId++, ["from"] = ItemRef(from), ["to"] = toId == null ? null : ItemRef(GetItem(toId.Value)), ["url"] = url,
                ["type"] = body["type"] is JObject t ? Ref("AssociationTypeReference", (int)t["id"], (string)t["name"] ?? "related") : Ref("AssociationTypeReference", 9, "related"),
                ["description"] = body["description"], ["descriptionFormat"] = body["descriptionFormat"] ?? "PlainText",
                ["propagatingSuspects"] = body["propagatingSuspects"] ?? false, ["createdBy"] = UserRef(user), ["createdAt"] = DateTime.UtcNow,
            };
            _associations.Add((int)association["id"], association);
            return association;
        }

        #endregion
    }
}
