using System;
using System.Collections;
using System.IO;
using System.Linq;
using App;
using Xunit;

namespace Tests.App
{
    public class ItemStorageSettingsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ItemStorage" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public ItemStorageSettingsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OptionsItemsAndFlagItemsSavedAreLoadedBack()
        {
            CurrencyOptions options = new CurrencyOptions { Standard = 2, Rotation = 90, ScaleAmount = 500, NorthingAmount = 50, HorizontalAmount = 1000, HeightAmount = 2000, LengthAmount = 5000, DeformationAmount = 10000, HorizontalScaleAmount = 200 };
            // The first save makes the settings file that SaveItems and SaveFlagItems then fill.
            ItemStorage.Save(folder, options);
            ItemStorage.SaveItems(folder, new ArrayList {
                new ItemRecord { Name = "North <base>", Description = "d1", Path = @"\Storage\a.pgd", Value = "7" },
                new ItemRecord { Name = "South", Description = "", Path = "", Value = "x&y" } });
            ItemStorage.SaveFlagItems(folder, new ArrayList {
                new FlagItemRecord { Name = "A", Title = "t", FileName = "f.txt", Folder = "dir", Description = "d", Enabled = true },
                new FlagItemRecord { Name = "B", Enabled = false } });

            CurrencyOptions loaded;
            ItemStorage.Load(folder, out loaded);
            Assert.Equal(new[] { 2, 90, 500, 50, 1000, 2000, 5000, 10000, 200 },
                new[] { loaded.Standard, loaded.Rotation, loaded.ScaleAmount, loaded.NorthingAmount, loaded.HorizontalAmount, loaded.HeightAmount, loaded.LengthAmount, loaded.DeformationAmount, loaded.HorizontalScaleAmount });

            ArrayList items = new ArrayList();
            ItemStorage.LoadItems(folder, items);
            Assert.Equal(new[] { "North <base>|d1|\\Storage\\a.pgd|7", "South|||x&y" },
                items.Cast<ItemRecord>().Select(i => i.Name + "|" + i.Description + "|" + i.Path + "|" + i.Value));

            ArrayList flags = new ArrayList();
            ItemStorage.LoadFlagItems(folder, flags);
            Assert.Equal(new[] { "A|t|f.txt|dir|d|True", "B|||||False" },
                flags.Cast<FlagItemRecord>().Select(f => f.Name + "|" + f.Title + "|" + f.FileName + "|" + f.Folder + "|" + f.Description + "|" + f.Enabled));

            // Saving again replaces the options and the lists instead of adding to them.
            options.Standard = 0;
            ItemStorage.Save(folder, options);
            ItemStorage.SaveItems(folder, new ArrayList { new ItemRecord { Name = "Only", Value = "1" } });
            ItemStorage.Load(folder, out loaded);
            items.Clear();
            ItemStorage.LoadItems(folder, items);
            Assert.Equal(0, loaded.Standard);
            Assert.Equal(new[] { "Only" }, items.Cast<ItemRecord>().Select(i => i.Name));
        }

        [Fact]
        public void PagesAreKeptPerChannelAndReplacedOnSave()
        {
            ItemStorage.SavePages(folder, "rover", new ArrayList {
                new PageEntry2 { Name = "Job 1", Path = "/jobs/1", Size = "1024", Created = "2024-05-01", Modified = "2024-05-02" },
                new PageEntry2 { Name = "Job 2", Path = "/jobs/2" } });
            ItemStorage.SavePages(folder, "base", new ArrayList { new PageEntry2 { Name = "Base job" } });
            ItemStorage.SavePages(folder, "rover", new ArrayList {
                new PageEntry2 { Name = "Job 3", Path = "/jobs/3", Size = "7", Created = "c", Modified = "m" } });

            ArrayList rover = new ArrayList();
            ItemStorage.LoadPages(folder, "rover", rover);
            Assert.Equal(new[] { "Job 3|/jobs/3|7|c|m" },
                rover.Cast<PageEntry2>().Select(p => p.Name + "|" + p.Path + "|" + p.Size + "|" + p.Created + "|" + p.Modified));
            ArrayList other = new ArrayList();
            ItemStorage.LoadPages(folder, "base", other);
            Assert.Equal(new[] { "Base job" }, other.Cast<PageEntry2>().Select(p => p.Name));
            ArrayList none = new ArrayList();
            ItemStorage.LoadPages(folder, "unknown", none);
            Assert.Empty(none);
        }

        [Fact]
        public void MissingOrDamagedFileGivesDefaultsAndEmptyLists()
        {
            CurrencyOptions options;
            ItemStorage.Load(folder, out options);
            Assert.Equal(0, options.Rotation);

            ItemStorage.Save(folder, new CurrencyOptions { Rotation = 180 });
            string file = Directory.GetFiles(folder).Single();
            File.WriteAllText(file, "<not closed");
            ItemStorage.Load(folder, out options);
            ArrayList items = new ArrayList();
            ItemStorage.LoadItems(folder, items);
            ItemStorage.LoadPages(folder, "rover", items);
            Assert.Equal(0, options.Rotation);
            Assert.Empty(items);
        }
    }

    public class ItemStorageCatalogueTests : IDisposable
    {
        private static readonly DirectionKind[] Kinds = { DirectionKind.Alpha, DirectionKind.Beta, DirectionKind.Gamma, DirectionKind.Delta };

        public void Dispose()
        {
            ItemRules.ExtendedItems = false;
            ItemRules.OptionalItems = false;
            ItemRules.Current.Permissions.Clear();
            DisplayMetrics.Initialize(DeviceModel.Vga, 480, 640, 2);
        }

        private static ArrayList Categories(DirectionKind kind)
        {
            ArrayList items = new ArrayList();
            ItemStorage.AddItemsForKind(kind, items);
            return items;
        }

        private static ArrayList Devices(DirectionKind kind, string category)
        {
            ArrayList items = new ArrayList();
            ItemStorage.AddItemsForKey(kind, category, items);
            return items;
        }

        [Fact]
        public void GetNamePairAndFindCodeAreInverse()
        {
            int found = 0;
            for (int code = -1; code < 1000; code++)
            {
                string category, name;
                ItemStorage.GetNamePair(code, out category, out name);
                if (category.Length == 0)
                {
                    Assert.Equal("", name);
                    continue;
                }
                found++;
                int[] back = Kinds.Select(kind => ItemStorage.FindCode(kind, category, name)).ToArray();
                // This code's pair is only ever shown: FindCode has no entry for it.
                if (code == ItemStorage.caa720ef7452cce89c51dff52460c7865)
                {
                    Assert.All(back, c => Assert.Equal(-1, c));
                    continue;
                }
                Assert.Contains(code, back);
                Assert.All(back, c => Assert.True(c == code || c == -1));
            }
            Assert.Equal(47, found);
            // Alpha maps this pair; Beta does not.
            string cat, dev;
            ItemStorage.GetNamePair(ItemStorage.cfbb193dfced87fe00bbd01a2696a0172, out cat, out dev);
            Assert.Equal(-1, ItemStorage.FindCode(DirectionKind.Beta, cat, dev));
            Assert.Equal(-1, ItemStorage.FindCode(DirectionKind.None, cat, dev));
            Assert.Equal(-1, ItemStorage.FindCode(DirectionKind.Gamma, null, null));
        }

        [Fact]
        public void EveryDeviceTheWizardOffersHasACode()
        {
            ItemRules.ExtendedItems = true;
            ItemRules.OptionalItems = true;
            ItemRules.Current.Permissions.Add(ItemRules.RequiredPermission);
            DisplayMetrics.Initialize(DeviceModel.Landscape, 640, 480, 2);
            int offered = 0;
            foreach (DirectionKind kind in Kinds)
            {
                foreach (string category in Categories(kind))
                {
                    foreach (string device in Devices(kind, category))
                    {
                        int code = ItemStorage.FindCode(kind, category, device);
                        Assert.True(code >= 0, kind + " " + category + " " + device);
                        string backCategory, backDevice;
                        ItemStorage.GetNamePair(code, out backCategory, out backDevice);
                        Assert.Equal(category, backCategory);
                        // Two devices of Category6 share one code, which gives back the second.
                        if (device != ItemStorage.Category6Item1)
                        {
                            Assert.Equal(device, backDevice);
                        }
                        offered++;
                    }
                }
            }
            Assert.Equal(51, offered);
        }

        [Fact]
        public void AddItemsForKindOffersTheCategoriesInTheirOrder()
        {
            Assert.Equal(new[] { ItemStorage.Category1, ItemStorage.Category2, ItemStorage.Category3 }, Categories(DirectionKind.Alpha).Cast<string>());
            Assert.Equal(Categories(DirectionKind.Alpha).Cast<string>(), Categories(DirectionKind.Beta).Cast<string>());
            Assert.Equal(new[] { ItemStorage.Category4, ItemStorage.Category5, ItemStorage.Category1, ItemStorage.Category6, ItemStorage.Category7,
                ItemStorage.Category8, ItemStorage.Category9, ItemStorage.Category10, ItemStorage.Category11 }, Categories(DirectionKind.Gamma).Cast<string>());
            Assert.Equal(new[] { ItemStorage.Category6, ItemStorage.Category12 }, Categories(DirectionKind.Delta).Cast<string>());
            Assert.Empty(Categories(DirectionKind.None));
            // The list is not cleared first.
            ArrayList items = new ArrayList { "kept" };
            ItemStorage.AddItemsForKind(DirectionKind.Delta, items);
            Assert.Equal(3, items.Count);
            Assert.Equal("kept", items[0]);
            // Category6 gets a different device list under Gamma and Delta, and none under Alpha.
            Assert.Equal(new[] { ItemStorage.Category6Item7 }, Devices(DirectionKind.Delta, ItemStorage.Category6).Cast<string>());
            Assert.Equal(5, Devices(DirectionKind.Gamma, ItemStorage.Category6).Count);
            Assert.Empty(Devices(DirectionKind.Alpha, ItemStorage.Category6));
        }

        [Fact]
        public void GammaDevicesOfCategory1FollowLayoutFeaturesAndPermission()
        {
            string[] always = { ItemStorage.Category1Item6, ItemStorage.Category1Item7, ItemStorage.Category1Item8, ItemStorage.Category1Item9, ItemStorage.Category1Item10 };
            Assert.Equal(always, Devices(DirectionKind.Gamma, ItemStorage.Category1).Cast<string>());

            // The permission alone adds Item5, ahead of the fixed five.
            ItemRules.Current.Permissions.Add(ItemRules.RequiredPermission);
            Assert.Equal(new[] { ItemStorage.Category1Item5 }.Concat(always), Devices(DirectionKind.Gamma, ItemStorage.Category1).Cast<string>());

            ItemRules.ExtendedItems = true;
            DisplayMetrics.Initialize(DeviceModel.SquareScreen, 480, 480, 2);
            Assert.Equal(new[] { ItemStorage.Category1Item2, ItemStorage.Category1Item3, ItemStorage.Category1Item4, ItemStorage.Category1Item5 }.Concat(always),
                Devices(DirectionKind.Gamma, ItemStorage.Category1).Cast<string>());
            // A portrait screen gets neither Item1 nor Item2.
            DisplayMetrics.Initialize(DeviceModel.Vga, 480, 640, 2);
            Assert.Equal(new[] { ItemStorage.Category1Item3, ItemStorage.Category1Item4, ItemStorage.Category1Item5 }.Concat(always),
                Devices(DirectionKind.Gamma, ItemStorage.Category1).Cast<string>());

            // Other kinds get the fixed seven.
            Assert.Equal(7, Devices(DirectionKind.Beta, ItemStorage.Category1).Count);
        }
    }
}
