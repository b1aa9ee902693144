/*
 * Lists the store products with their store data, and which money packs each division's shop
 * shows. InAppProductsByDivision gives every division four product types, and InAppInfoMap holds
 * the data behind each of them. The divisions come in three groups: D2 to C2 offer Funds1 to
 * Funds4, C to B offer Funds2 to Funds5, and A2 to Premier offer Funds3 to Funds6. A club in B
 * therefore sees the 50,000, 100,000, 500,000 and 1,000,000 entries. Funds6 appears only in the
 * top four divisions.
 */
using System.Collections.Generic;
using FootbalTycoon.Enums;
using SyroLio.Data;
using SyroLio.Data.Serialization;
using SyroLio.InApp;

namespace FootbalTycoon.Configs
{
    /// <summary>
    /// Store products: every product a division lists, and RemoveAds, needs an entry in
    /// InAppInfoMap, since a missing key throws.
    /// </summary>
    public sealed class InAppConfig : UnityConfig<InAppConfig, JSonSerializationPolicy>
    {
        /// <summary>
        /// Each InAppInfo takes a store id string, a product kind, a number and a price text.
        /// RemoveAds is the only NonConsumable and carries 0, while the six Consumable Funds
        /// entries rise from 10,000 to 5,000,000. The price is stored as a fixed text per entry and
        /// is never computed from the number.
        /// </summary>
        public Dictionary<InAppProductType, InAppInfo> InAppInfoMap = new Dictionary<InAppProductType, InAppInfo>()
        {
            {InAppProductType.RemoveAds, new InAppInfo("removeads", InAppProductKind.NonConsumable, 0, "$2.99")},
            {InAppProductType.Funds1, new InAppInfo("funds1", InAppProductKind.Consumable, 10_000, "$0.99")},
            {InAppProductType.Funds2, new InAppInfo("funds2", InAppProductKind.Consumable, 50_000, "$2.99")},
            {InAppProductType.Funds3, new InAppInfo("funds3", InAppProductKind.Consumable, 100_000, "$4.99")},
            {InAppProductType.Funds4, new InAppInfo("funds4", InAppProductKind.Consumable, 500_000, "$9.99")},
            {InAppProductType.Funds5, new InAppInfo("funds5", InAppProductKind.Consumable, 1_000_000, "$19.99")},
            {InAppProductType.Funds6, new InAppInfo("funds6", InAppProductKind.Consumable, 5_000_000, "$49.99")},
        };

        /// <summary>
        /// The shop's money packs per division, one per shop button; higher divisions get bigger
        /// packs.
        /// </summary>
        public Dictionary<DivisionType, InAppProductType[]> InAppProductsByDivision = new Dictionary<DivisionType, InAppProductType[]>()
        {
            {DivisionType.D2, new[] {InAppProductType.Funds1, InAppProductType.Funds2, InAppProductType.Funds3, InAppProductType.Funds4}},
            {DivisionType.D, new[] {InAppProductType.Funds1, InAppProductType.Funds2, InAppProductType.Funds3, InAppProductType.Funds4}},
            {DivisionType.C2, new[] {InAppProductType.Funds1, InAppProductType.Funds2, InAppProductType.Funds3, InAppProductType.Funds4}},
            {DivisionType.C, new[] {InAppProductType.Funds2, InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5}},
            {DivisionType.B2, new[] {InAppProductType.Funds2, InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5}},
            {DivisionType.B, new[] {InAppProductType.Funds2, InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5}},
            {DivisionType.A2, new[] {InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5, InAppProductType.Funds6}},
            {DivisionType.A, new[] {InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5, InAppProductType.Funds6}},
            {DivisionType.National, new[] {InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5, InAppProductType.Funds6}},
            {DivisionType.Premier, new[] {InAppProductType.Funds3, InAppProductType.Funds4, InAppProductType.Funds5, InAppProductType.Funds6}},
        };
    }
}
