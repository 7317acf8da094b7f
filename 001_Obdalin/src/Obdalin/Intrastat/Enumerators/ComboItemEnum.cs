using System.ComponentModel;

namespace Obdalin.Intrastat.Enumerators;

/// <summary>
/// The code lists of the declaration. Each member shown in a list carries the Strings key of its
/// text in Description; FillTableEnum skips members without one.
/// </summary>
public class ComboItemEnum
{
    /// <summary>
    /// The values are the regime numbers of the parameter files (intra1, intra2).
    /// </summary>
    public enum RegimeEnum
    {
        ARRIVAL = 1,
        EXPEDITION = 2
    }

    /// <summary>
    /// Partner member states; the member name is the Id.
    /// </summary>
    public enum IntrastatCountryEnum
    {
        [Description("countryAT")] AT,
        [Description("countryBE")] BE,
        [Description("countryBG")] BG,
        [Description("countryCY")] CY,
        [Description("countryCZ")] CZ,
        [Description("countryDE")] DE,
        [Description("countryDK")] DK,
        [Description("countryEE")] EE,
        [Description("countryES")] ES,
        [Description("countryFI")] FI,
        [Description("countryFR")] FR,
        [Description("countryGR")] GR,
        [Description("countryHR")] HR,
        [Description("countryHU")] HU,
        [Description("countryIE")] IE,
        [Description("countryIT")] IT,
        [Description("countryLT")] LT,
        [Description("countryLU")] LU,
        [Description("countryLV")] LV,
        [Description("countryMT")] MT,
        [Description("countryNL")] NL,
        [Description("countryPL")] PL,
        [Description("countryPT")] PT,
        [Description("countryRO")] RO,
        [Description("countrySE")] SE,
        [Description("countrySI")] SI,
        [Description("countrySK")] SK,
        [Description("countryXI")] XI
    }

    /// <summary>
    /// Modes of transport; the value is the Id.
    /// </summary>
    public enum FretTypeEnum
    {
        [Description("fretSea")] SEA = 1,
        [Description("fretRail")] RAIL = 2,
        [Description("fretRoad")] ROAD = 3,
        [Description("fretAir")] AIR = 4,
        [Description("fretPost")] POST = 5,
        [Description("fretFixedInstallation")] FIXED_INSTALLATION = 7,
        [Description("fretInlandWaterway")] INLAND_WATERWAY = 8,
        [Description("fretOwnPropulsion")] OWN_PROPULSION = 9
    }

    /// <summary>
    /// Incoterms; the member name is the Id. Listed in Id order: the parameters' combo is sorted
    /// and its saved position names the row at that position in this order.
    /// </summary>
    public enum DeleveryTermsEnum
    {
        [Description("dlvCFR")] CFR,
        [Description("dlvCIF")] CIF,
        [Description("dlvCIP")] CIP,
        [Description("dlvCPT")] CPT,
        [Description("dlvDAP")] DAP,
        [Description("dlvDDP")] DDP,
        [Description("dlvDPU")] DPU,
        [Description("dlvEXW")] EXW,
        [Description("dlvFAS")] FAS,
        [Description("dlvFCA")] FCA,
        [Description("dlvFOB")] FOB,
        [Description("dlvXXX")] XXX
    }

    /// <summary>
    /// Belgian regions; the value is the Id.
    /// </summary>
    public enum BelgiumRegionEnum
    {
        [Description("regionFlanders")] FLANDERS = 1,
        [Description("regionWallonia")] WALLONIA = 2,
        [Description("regionBrussels")] BRUSSELS = 3
    }

    /// <summary>
    /// Nature of transaction before 2022 (one digit); the value is the Id.
    /// </summary>
    public enum TransactionTypeEnum
    {
        [Description("transaction1")] T1 = 1,
        [Description("transaction2")] T2 = 2,
        [Description("transaction3")] T3 = 3,
        [Description("transaction4")] T4 = 4,
        [Description("transaction5")] T5 = 5,
        [Description("transaction6")] T6 = 6,
        [Description("transaction7")] T7 = 7,
        [Description("transaction8")] T8 = 8,
        [Description("transaction9")] T9 = 9
    }

    /// <summary>
    /// Nature of transaction from 2022 (two digits); the value is the Id.
    /// </summary>
    public enum TransactionType2022Enum
    {
        [Description("transaction11")] T11 = 11,
        [Description("transaction12")] T12 = 12,
        [Description("transaction21")] T21 = 21,
        [Description("transaction22")] T22 = 22,
        [Description("transaction23")] T23 = 23,
        [Description("transaction31")] T31 = 31,
        [Description("transaction32")] T32 = 32,
        [Description("transaction33")] T33 = 33,
        [Description("transaction34")] T34 = 34,
        [Description("transaction41")] T41 = 41,
        [Description("transaction42")] T42 = 42,
        [Description("transaction51")] T51 = 51,
        [Description("transaction52")] T52 = 52,
        [Description("transaction60")] T60 = 60,
        [Description("transaction71")] T71 = 71,
        [Description("transaction72")] T72 = 72,
        [Description("transaction80")] T80 = 80,
        [Description("transaction91")] T91 = 91,
        [Description("transaction99")] T99 = 99
    }

    /// <summary>
    /// Nature of transaction for Luxembourg (two digits); the value is the Id.
    /// </summary>
    public enum TransactionLuxEnum
    {
        [Description("transaction11")] T11 = 11,
        [Description("transaction12")] T12 = 12,
        [Description("transaction21")] T21 = 21,
        [Description("transaction22")] T22 = 22,
        [Description("transaction23")] T23 = 23,
        [Description("transaction31")] T31 = 31,
        [Description("transaction32")] T32 = 32,
        [Description("transaction33")] T33 = 33,
        [Description("transaction34")] T34 = 34,
        [Description("transaction41")] T41 = 41,
        [Description("transaction42")] T42 = 42,
        [Description("transaction51")] T51 = 51,
        [Description("transaction52")] T52 = 52,
        [Description("transaction60")] T60 = 60,
        [Description("transaction71")] T71 = 71,
        [Description("transaction72")] T72 = 72,
        [Description("transaction80")] T80 = 80,
        [Description("transaction91")] T91 = 91,
        [Description("transaction99")] T99 = 99
    }
}
