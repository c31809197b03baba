using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    // The parts shop in the career workshop BenchTests builds: its RAM, programs and tools are for sale.
    public class ShopTests : IDisposable
    {
        readonly System.IO.TextWriter m_oldError = Console.Error;
        readonly System.IO.StringWriter m_errors = new System.IO.StringWriter();

        public ShopTests()
        {
            Console.SetError(m_errors);
        }

        // Nothing the scene runs may log an error or throw (the stand-in's player loop logs what a behaviour throws).
        public void Dispose()
        {
            Console.SetError(m_oldError);
            string log = m_errors.ToString();
            Assert.False(log.Contains("Exception: ") || log.Contains("Error: "), log);
        }

        static T Ui<T>(string name, Transform parent) where T : Component
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }

        static GameObject Page(string name, Transform parent)
        {
            return Ui<RectTransform>(name, parent).gameObject;
        }

        static void ShopItemFields(ShopItem item)
        {
            Transform t = item.transform;
            item.m_name = Ui<Text>("Name", t);
            item.m_productImage = Ui<Image>("Image", t);
            item.m_desc = Ui<Text>("Desc", t);
            item.m_price = Ui<Text>("Price", t);
            item.m_addToCart = Ui<Button>("AddToCart", t);
            item.m_unlock = Page("Unlock", t);
            item.m_unlockText = Ui<Text>("UnlockText", item.m_unlock.transform);
            item.m_buyPrice = Page("BuyPrice", t);
            item.m_installed = Page("Installed", t);
            item.m_inventoryCount = Ui<Text>("InventoryCount", t);
        }

        // The shop page prefab: categories, landing page, item list, item page, checkout rows and search.
        static Shop ShopPrefab()
        {
            GameObject go = new GameObject("Shop", typeof(RectTransform));
            Resources.Register("Prefabs/Shop", go);
            Shop shop = go.AddComponent<Shop>();
            Transform t = go.transform;
            Transform prefabs = Page("Prefabs", t).transform;
            prefabs.gameObject.SetActive(false);

            shop.m_categories = Page("Categories", t).transform;
            shop.m_categoryPrefab = Ui<ShopCategory>("Category", prefabs);
            shop.m_categoryPrefab.gameObject.AddComponent<Button>();
            shop.m_categoryPrefab.m_name = Ui<Text>("Name", shop.m_categoryPrefab.transform);
            shop.m_categoryPrefab.m_expand = Ui<Image>("Expand", shop.m_categoryPrefab.transform);
            shop.m_categoryPrefab.m_contract = Ui<Image>("Contract", shop.m_categoryPrefab.transform);
            shop.m_categoryPrefab.m_select = Page("Select", shop.m_categoryPrefab.transform);

            shop.m_cartPrice = Ui<Text>("CartPrice", t);
            shop.m_trolleyContents = Ui<Text>("Trolley", t);
            shop.m_location = Ui<Text>("Location", t);
            shop.m_message = Ui<Text>("Message", t);

            shop.m_itemList = Ui<ShopItemList>("ItemList", t);
            shop.m_itemList.m_itemList = Ui<ScrollRect>("Scroll", shop.m_itemList.transform);
            shop.m_itemList.m_itemList.content = Ui<RectTransform>("Content", shop.m_itemList.m_itemList.transform);
            shop.m_itemList.m_itemList.content.gameObject.AddComponent<GridLayoutGroup>().cellSize = new Vector2(100, 100);
            shop.m_itemList.m_initialSize = 4;
            shop.m_itemList.m_itemPrefab = Ui<ShopItem>("Item", prefabs);
            ShopItemFields(shop.m_itemList.m_itemPrefab);
            shop.m_shopItemPage = Ui<ShopItem>("ItemPage", t);
            ShopItemFields(shop.m_shopItemPage);

            shop.m_checkoutList = Ui<ScrollRect>("Checkout", t);
            shop.m_checkoutList.content = Ui<RectTransform>("Content", shop.m_checkoutList.transform);
            CheckoutRow row = shop.m_checkoutRowPrefab = Ui<CheckoutRow>("Row", prefabs);
            row.m_category = Ui<Text>("Category", row.transform);
            row.m_name = Ui<Text>("Name", row.transform);
            row.m_image = Ui<Image>("Image", row.transform);
            row.m_price = Ui<Text>("Price", row.transform);
            row.m_quantity = Ui<Text>("Quantity", row.transform);
            row.m_total = Ui<Text>("Total", row.transform);
            row.m_add = Ui<Button>("Add", row.transform);
            row.m_delete = Ui<Button>("Delete", row.transform);
            CheckoutDeliveryRow delivery = shop.m_checkoutDeliveryRowPrefab = Ui<CheckoutDeliveryRow>("Delivery", prefabs);
            delivery.m_delivery = Enumerable.Range(0, 3).Select(i =>
            {
                DeliveryOptionRow option = Ui<DeliveryOptionRow>("Option" + i, delivery.transform);
                option.m_name = Ui<Text>("Name", option.transform);
                option.m_cost = Ui<Text>("Cost", option.transform);
                option.m_selection = Page("Selection", option.transform);
                return option;
            }).ToArray();
            CheckoutFinalRow final = shop.m_checkoutFinalRowPrefab = Ui<CheckoutFinalRow>("Final", prefabs);
            final.m_total = Ui<Text>("Total", final.transform);
            final.m_cash = Ui<Text>("Cash", final.transform);
            final.m_buyButton = Ui<Button>("Buy", final.transform);

            shop.m_filterOptions = Page("FilterOptions", t);
            shop.m_sortBy = Ui<Dropdown>("SortBy", shop.m_filterOptions.transform);
            shop.m_searchInResults = Ui<InputField>("SearchInResults", shop.m_filterOptions.transform);
            shop.m_searchFiltersPanel = BenchTests.FiltersPanel(shop.m_filterOptions.transform, out shop.m_searchFiltersButton, out shop.m_searchFiltersPanelBlocker);

            shop.m_landingPage = Page("Landing", t);
            shop.m_searchStore = Ui<InputField>("SearchStore", shop.m_landingPage.transform);
            shop.m_searchButton = Ui<Button>("Search", shop.m_landingPage.transform);
            shop.m_landingCategories = Ui<ScrollRect>("LandingCategories", shop.m_landingPage.transform);
            shop.m_landingCategories.content = Ui<RectTransform>("Content", shop.m_landingCategories.transform);
            ShopLandingCategory landing = shop.m_landingCategoryPrefab = Ui<ShopLandingCategory>("LandingCategory", prefabs);
            landing.m_categoryImage = Ui<Image>("Image", landing.transform);
            landing.m_categoryBackground = Ui<Image>("Background", landing.transform);
            landing.m_newBadge = Page("New", landing.transform);
            landing.m_name = Ui<Text>("Name", landing.transform);
            landing.m_button = Ui<Button>("Button", landing.transform);
            landing.m_categoryImages = new Sprite[25];
            return shop;
        }

        // The parts shop app's page: its header makes the shop for its categories when it starts.
        static Shop OpenShop(params PartDesc.ShopCategory[] categories)
        {
            GameObject window = new GameObject("ShopApp", typeof(RectTransform));
            window.SetActive(false);
            window.AddComponent<Canvas>();
            ShopHeader header = window.AddComponent<ShopHeader>();
            header.m_shopID = PartDesc.ShopID.PartsShop;
            header.m_shopCategories = categories;
            header.m_shopPrefab = ShopPrefab();
            window.SetActive(true);
            Host.Frames(2);
            return window.GetComponentInChildren<Shop>();
        }

        // The list's items, once it has made them (a few a frame).
        static ShopItem[] Items(Shop shop)
        {
            Host.Frames(3);
            return shop.m_itemList.ShopItems.ToArray();
        }

        static ShopItem Item(Shop shop, string id)
        {
            return Items(shop).Single(x => x.Entry.m_part.m_id == id);
        }

        static void EndDay(CareerStatus status)
        {
            status.StartCoroutine(status.AdvanceDay());
            Host.Frames(10);
        }

        // The shop opens on its landing page; a category lists its unlocked parts (programs and tools show before
        // their level, locked); parts go in the cart, a one-off purchase only once; the checkout adds the chosen delivery;
        // buying pays, gives tools at once and schedules the parts, which arrive on the delivery day.
        [Fact]
        public void ShopSellsACategorysPartsThroughTheCartAndTheyArriveOnTheDeliveryDay()
        {
            CareerStatus status = BenchTests.StartBench(new ComputerSave()).status;
            Shop shop = OpenShop(PartDesc.ShopCategory.Memory, PartDesc.ShopCategory.Misc);
            Assert.True(shop.m_landingPage.activeSelf);
            ShopLandingCategory[] landing = shop.m_landingCategories.content.GetComponentsInChildren<ShopLandingCategory>();
            Assert.Equal(2, landing.Length);

            landing[0].m_button.onClick.Invoke();
            Assert.True(shop.m_itemList.gameObject.activeSelf);
            Assert.Equal(new[] { "RAM" }, Items(shop).Select(x => x.Entry.m_part.m_id));
            Item(shop, "RAM").OnAddToCart();
            shop.OnSelectCategory(PartDesc.ShopCategory.Misc);
            Assert.True(Item(shop, "GPUTUNER").m_unlock.activeSelf);
            Assert.False(Item(shop, "WATERSHOP").m_unlock.activeSelf);
            Assert.DoesNotContain(Items(shop), x => x.Entry.m_part.m_id == "ThermalPaste");
            Item(shop, "GPUTUNER").OnAddToCart();
            Item(shop, "WATERSHOP").OnAddToCart();
            Item(shop, "WATERSHOP").OnAddToCart();

            shop.OnCheckout();
            Assert.True(shop.m_checkoutList.gameObject.activeSelf);
            CheckoutRow[] rows = shop.m_checkoutList.content.GetComponentsInChildren<CheckoutRow>();
            Assert.Equal(new[] { "RAM", "WATERSHOP" }.Select(x => PartsDatabase.GetDesc(x).m_uiName), rows.Select(x => x.m_name.text));
            Assert.All(rows, x => Assert.Equal("1", x.m_quantity.text));
            CheckoutDeliveryRow delivery = shop.m_checkoutList.content.GetComponentInChildren<CheckoutDeliveryRow>();
            CheckoutFinalRow final = shop.m_checkoutList.content.GetComponentInChildren<CheckoutFinalRow>();
            Host.Frame();
            int total = PartsDatabase.GetDesc("RAM").m_price + PartsDatabase.GetDesc("WATERSHOP").m_price;
            Assert.Equal((total + CareerConstants.s_delivery2.m_cost).ToCash(), final.m_total.text);
            DeliveryOptionRow nextDay = delivery.m_delivery.Single(x => x.GetOption() == CareerConstants.s_delivery1);
            nextDay.OnClick();
            Assert.True(nextDay.m_selection.activeSelf);
            Assert.Equal(total.ToCash(), final.m_total.text);

            int cash = status.GetCash();
            final.OnBuy();
            Assert.Equal(cash - total, status.GetCash());
            Assert.True(shop.m_message.gameObject.activeSelf);
            Assert.Contains(status.GetInventory(), x => x.GetPartId() == "WATERSHOP");
            Assert.DoesNotContain(status.GetInventory(), x => x.GetPartId() == "RAM");
            Assert.Empty(status.GetShopTrolley(PartDesc.ShopID.PartsShop));

            EndDay(status);
            Assert.Single(status.ListDeliveries(), x => x.GetPartId() == "RAM");
            status.CollectDeliveries();
            Assert.Contains(status.GetInventory(), x => x.GetPartId() == "RAM");
        }

        static CheckoutFinalRow Checkout(Shop shop)
        {
            shop.OnCheckout();
            Host.Frame();
            return shop.m_checkoutList.content.GetComponentInChildren<CheckoutFinalRow>();
        }

        // The same-day delivery the shop starts with costs extra and brings the parts at once; a purchase the bank
        // refuses (the account is frozen) buys nothing and keeps the cart.
        [Fact]
        public void SameDayDeliveryBringsThePartsAtOnceAndARefusedPurchaseKeepsTheCart()
        {
            CareerStatus status = BenchTests.StartBench(new ComputerSave()).status;
            Shop shop = OpenShop(PartDesc.ShopCategory.Memory);
            shop.OnSelectCategory(PartDesc.ShopCategory.Memory);
            Item(shop, "RAM").OnAddToCart();
            int cash = status.GetCash();
            Checkout(shop).OnBuy();
            Assert.Equal(cash - PartsDatabase.GetDesc("RAM").m_price - CareerConstants.s_delivery2.m_cost, status.GetCash());
            Assert.Single(status.ListDeliveries(), x => x.GetPartId() == "RAM");

            Assert.True(status.SpendCash(status.GetCash() + 1600));
            Assert.Equal(CareerStatus.AccountStatus.Frozen, status.GetAccountStatus());
            cash = status.GetCash();
            shop.OnSelectCategory(PartDesc.ShopCategory.Memory);
            Item(shop, "RAM").OnAddToCart();
            Checkout(shop).OnBuy();
            Assert.Equal(cash, status.GetCash());
            Assert.Single(status.GetShopTrolley(PartDesc.ShopID.PartsShop));
            Assert.Single(status.ListDeliveries());
            Assert.True(shop.m_message.gameObject.activeSelf);
        }
    }
}
