namespace Ralranor.App.Module.VasWebApi.Models.LogPay
{
    /// <summary>
    /// Members have no explicit values. Each one takes its position, starting at 0 (AD is 0, AE is
    /// 1, and so on). Inserting a country anywhere but the end, removing one, or sorting the list
    /// again shifts the number of every later member. That breaks any stored or transmitted numeric
    /// value. When the enum is written as a string, the member name itself is the wire value and
    /// must stay as spelled. The list keeps alphabetical order; new entries placed in that order
    /// still change the numbers after them, so check how values are serialised before editing. The
    /// two-letter names follow ISO 3166 alpha-2 codes. AN is kept even though that code has been
    /// withdrawn, so removing it would also renumber every later member.
    /// </summary>
    public enum LogpayCountry
    {
        AD, //  Andorra
        AE, //  United Arab Emirates
        AF, //  Afghanistan
        AG, //  Antigua and Barbuda
        AI, //  Anguilla
        AL, //  Albania
        AM, //  Armenia
        AN, //  Netherlands Antilles
        AO, //  Angola
        AQ, //  Antarctica
        AR, //  Argentina
        AS, //  American Samoa
        AT, //  Austria
        AU, //  Australia
        AW, //  Aruba
        AX, //  Åland
        AZ, //  Azerbaijan
        BA, //  Bosnia and Herzegovina
        BB, //  Barbados
        BD, //  Bangladesh
        BE, //  Belgium
        BF, //  Burkina Faso
        BG, //  Bulgaria
        BH, //  Bahrain
        BI, //  Burundi
        BJ, //  Benin
        BM, //  Bermuda
        BN, //  Brunei
        BO, //  Bolivia
        BR, //  Brazil
        BS, //  Bahamas
        BT, //  Bhutan
        BV, //  Bouvet Island
        BW, //  Botswana
        BY, //  Belarus
        BZ, //  Belize
        CA, //  Canada
        CC, //  Cocos [Keeling] Islands
        CD, //  Democratic Republic of Congo
        CF, //  Central African Republic
        CG, //  Republic of the Congo
        CH, //  Switzerland
        CI, //  Ivory Coast
        CK, //  Cook Islands
        CL, //  Chile
        CM, //  Cameroon
        CN, //  China
        CO, //  Colombia
        CR, //  Costa Rica
        CU, //  Cuba
        CV, //  Cape Verde
        CX, //  Christmas Island
        CY, //  Cyprus
        CZ, //  Czech Republic
        DE, //  Germany
        DJ, //  Djibouti
        DK, //  Denmark
        DM, //  Dominica
        DO, //  Dominican Republic
        DZ, //  Algeria
        EC, //  Ecuador
        EE, //  Estonia
        EG, //  Egypt
        EH, //  Western Sahara
        ER, //  Eritrea
        ES, //  Spain
        ET, //  Ethiopia
        FI, //  Finland
        FJ, //  Fiji
        FK, //  Falkland Islands
        FM, //  Micronesia
        FO, //  Faroe Islands
        FR, //  France
        GA, //  Gabon
        GB, //  United Kingdom
        GD, //  Grenada
        GE, //  Georgia
        GF, //  French Guiana
        GG, //  Guernsey
        GH, //  Ghana
        GI, //  Gibraltar
        GL, //  Greenland
        GM, //  Gambia
        GN, //  Guinea
        GP, //  Guadeloupe
        GQ, //  Equatorial Guinea
        GR, //  Greece
        GS, //  South Georgia and the South Sandwich Islands
        GT, //  Guatemala
        GU, //  Guam
        GW, //  Guinea-Bissau
        GY, //  Guyana
        HK, //  Hong Kong
        HM, //  Heard Island and McDonald Islands
        HN, //  Honduras
        HR, //  Croatia
        HT, //  Haiti
        HU, //  Hungary
        ID, //  Indonesia
        IE, //  Ireland
        IL, //  Israel
        IM, //  Isle of Man
        IN, //  India
        IO, //  British Indian Ocean Territory
        IQ, //  Iraq
        IR, //  Iran
        IS, //  Iceland
        IT, //  Italy
        JE, //  Jersey
        JM, //  Jamaica
        JO, //  Jordan
        JP, //  Japan
        KE, //  Kenya
        KG, //  Kyrgyzstan
        KH, //  Cambodia
        KI, //  Kiribati
        KM, //  Comoros
        KN, //  Saint Kitts and Nevis
        KP, //  North Korea
        KR, //  South Korea
        KW, //  Kuwait
        KY, //  Cayman Islands
        KZ, //  Kazakhstan
        LA, //  Laos
        LB, //  Lebanon
        LC, //  Saint Lucia
        LI, //  Liechtenstein
        LK, //  Sri Lanka
        LR, //  Liberia
        LS, //  Lesotho
        LT, //  Lithuania
        LU, //  Luxembourg
        LV, //  Latvia
        LY, //  Libya
        MA, //  Morocco
        MC, //  Monaco
        MD, //  Moldova
        ME, //  Montenegro
        MG, //  Madagascar
        MH, //  Marshall Islands
        MK, //  Macedonia
        ML, //  Mali
        MM, //  Myanmar [Burma]
        MN, //  Mongolia
        MO, //  Macao
        MP, //  Northern Mariana Islands
        MQ, //  Martinique
        MR, //  Mauritania
        MS, //  Montserrat
        MT, //  Malta
        MU, //  Mauritius
        MV, //  Maldives
        MW, //  Malawi
        MX, //  Mexico
        MY, //  Malaysia
        MZ, //  Mozambique
        NA, //  Namibia
        NC, //  New Caledonia
        NE, //  Niger
        NF, //  Norfolk Island
        NG, //  Nigeria
        NI, //  Nicaragua
        NL, //  Netherlands
        NO, //  Norway
        NP, //  Nepal
        NR, //  Nauru
        NU, //  Niue
        NZ, //  New Zealand
        OM, //  Oman
        PA, //  Panama
        PE, //  Peru
        PF, //  French Polynesia
        PG, //  Papua New Guinea
        PH, //  Philippines
        PK, //  Pakistan
        PL, //  Poland
        PM, //  Saint Pierre and Miquelon
        PN, //  Pitcairn Islands
        PR, //  Puerto Rico
        PS, //  Palestine
        PT, //  Portugal
        PW, //  Palau
        PY, //  Paraguay
        QA, //  Qatar
        RE, //  Réunion
        RO, //  Romania
        RS, //  Serbia
        RU, //  Russia
        RW, //  Rwanda
        SA, //  Saudi Arabia
        SB, //  Solomon Islands
        SC, //  Seychelles
        SD, //  Sudan
        SE, //  Sweden
        SG, //  Singapore
        SH, //  Saint Helena
        SI, //  Slovenia
        SJ, //  Svalbard and Jan Mayen
        SK, //  Slovakia
        SL, //  Sierra Leone
        SM, //  San Marino
        SN, //  Senegal
        SO, //  Somalia
        SR, //  Suriname
        ST, //  São Tomé and Príncipe
        SV, //  El Salvador
        SY, //  Syria
        SZ, //  Swaziland
        TC, //  Turks and Caicos Islands
        TD, //  Chad
        TF, //  French Southern Territories
        TG, //  Togo
        TH, //  Thailand
        TJ, //  Tajikistan
        TK, //  Tokelau
        TL, //  East Timor
        TM, //  Turkmenistan
        TN, //  Tunisia
        TO, //  Tonga
        TR, //  Turkey
        TT, //  Trinidad and Tobago
        TV, //  Tuvalu
        TW, //  Taiwan
        TZ, //  Tanzania
        UA, //  Ukraine
        UG, //  Uganda
        US, //  United States
        UY, //  Uruguay
        UZ, //  Uzbekistan
        VA, //  Vatican City
        VC, //  Saint Vincent and the Grenadines
        VE, //  Venezuela
        VG, //  British Virgin Islands
        VI, //  U.S. Virgin Islands
        VN, //  Vietnam
        VU, //  Vanuatu
        WF, //  Wallis and Futuna
        WS, //  Samoa
        YE, //  Yemen
        YT, //  Mayotte
        ZA, //  South Africa
        ZM, //  Zambia
        ZW, //  Zimbabwe
    }
}
