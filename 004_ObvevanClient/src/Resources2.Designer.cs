[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class Resources2 {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal Resources2() {
    }
    internal static global::System.Resources.ResourceManager ResourceManager() {
        if (object.ReferenceEquals(resourceMan, null)) {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(Localizer.Lookup(306826163), typeof(Resources2).Assembly);
            // The client reads some keys in two spellings ("OK" and "Ok"), which the table holds once.
            temp.IgnoreCase = true;
            resourceMan = temp;
        }
        return resourceMan;
    }

    internal static global::System.Globalization.CultureInfo Culture() {
        return resourceCulture;
    }
    internal static void SetCulture(global::System.Globalization.CultureInfo culture) {
        resourceCulture = culture;
    }
    internal static string LocalizedText001() {
        return ResourceManager().GetString(Localizer.Lookup(306826186), resourceCulture);
    }
    
    internal static string LocalizedText002() {
        return ResourceManager().GetString(Localizer.Lookup(306826219), resourceCulture);
    }

    internal static string LocalizedText003() {
        return ResourceManager().GetString(Localizer.Lookup(306826006), resourceCulture);
    }
    
    internal static string LocalizedText004() {
        return ResourceManager().GetString(Localizer.Lookup(306826032), resourceCulture);
    }

    internal static string LocalizedText005() {
        return ResourceManager().GetString(Localizer.Lookup(306826066), resourceCulture);
    }
    
    internal static string LocalizedText006() {
        return ResourceManager().GetString(Localizer.Lookup(306826108), resourceCulture);
    }
    
    internal static string LocalizedText007() {
        return ResourceManager().GetString(Localizer.Lookup(306825885), resourceCulture);
    }
    
    internal static string LocalizedText008() {
        return ResourceManager().GetString(Localizer.Lookup(306825858), resourceCulture);
    }

    internal static string LocalizedText009() {
        return ResourceManager().GetString(Localizer.Lookup(306825904), resourceCulture);
    }
    
    internal static string LocalizedText010() {
        return ResourceManager().GetString(Localizer.Lookup(306825893), resourceCulture);
    }

    internal static string LocalizedText011() {
        return ResourceManager().GetString(Localizer.Lookup(306825977), resourceCulture);
    }
    
    internal static string LocalizedText012() {
        return ResourceManager().GetString(Localizer.Lookup(306825749), resourceCulture);
    }

    internal static string LocalizedText013() {
        return ResourceManager().GetString(Localizer.Lookup(306825822), resourceCulture);
    }
    
    internal static string LocalizedText014() {
        return ResourceManager().GetString(Localizer.Lookup(306825849), resourceCulture);
    }

    internal static string LocalizedText015() {
        return ResourceManager().GetString(Localizer.Lookup(306825617), resourceCulture);
    }
    
    internal static string LocalizedText016() {
        return ResourceManager().GetString(Localizer.Lookup(306825650), resourceCulture);
    }

    internal static string LocalizedText017() {
        return ResourceManager().GetString(Localizer.Lookup(306825672), resourceCulture);
    }
    
    internal static string LocalizedText018() {
        return ResourceManager().GetString(Localizer.Lookup(306825707), resourceCulture);
    }

    internal static string LocalizedText019() {
        return ResourceManager().GetString(Localizer.Lookup(306825475), resourceCulture);
    }
    
    internal static string LocalizedText020() {
        return ResourceManager().GetString(Localizer.Lookup(306825512), resourceCulture);
    }

    internal static string LocalizedText021() {
        return ResourceManager().GetString(Localizer.Lookup(306825538), resourceCulture);
    }
    
    internal static string LocalizedText022() {
        return ResourceManager().GetString(Localizer.Lookup(306825582), resourceCulture);
    }

    internal static string LocalizedText023() {
        return ResourceManager().GetString(Localizer.Lookup(306825350), resourceCulture);
    }
    
    internal static string LocalizedText024() {
        return ResourceManager().GetString(Localizer.Lookup(306825383), resourceCulture);
    }

    internal static string LocalizedText025() {
        return ResourceManager().GetString(Localizer.Lookup(306825412), resourceCulture);
    }
    
    internal static string LocalizedText026() {
        return ResourceManager().GetString(Localizer.Lookup(306825245), resourceCulture);
    }

    internal static string LocalizedText027() {
        return ResourceManager().GetString(Localizer.Lookup(306825276), resourceCulture);
    }
    
    internal static string LocalizedText028() {
        return ResourceManager().GetString(Localizer.Lookup(306825303), resourceCulture);
    }

    internal static string LocalizedText029() {
        return ResourceManager().GetString(Localizer.Lookup(306825333), resourceCulture);
    }
    
    internal static string LocalizedText030() {
        return ResourceManager().GetString(Localizer.Lookup(306825103), resourceCulture);
    }

    internal static string LocalizedText031() {
        return ResourceManager().GetString(Localizer.Lookup(306825123), resourceCulture);
    }
    
    internal static string LocalizedText032() {
        return ResourceManager().GetString(Localizer.Lookup(306825211), resourceCulture);
    }

    internal static string LocalizedText033() {
        return ResourceManager().GetString(Localizer.Lookup(306824984), resourceCulture);
    }
    
    internal static string LocalizedText034() {
        return ResourceManager().GetString(Localizer.Lookup(306825010), resourceCulture);
    }

    internal static string LocalizedText035() {
        return ResourceManager().GetString(Localizer.Lookup(306825032), resourceCulture);
    }
    
    internal static string LocalizedText036() {
        return ResourceManager().GetString(Localizer.Lookup(306825057), resourceCulture);
    }

    internal static string LocalizedText037() {
        return ResourceManager().GetString(Localizer.Lookup(306824833), resourceCulture);
    }
    
    internal static string LocalizedText038() {
        return ResourceManager().GetString(Localizer.Lookup(306824926), resourceCulture);
    }

    internal static string LocalizedText039() {
        return ResourceManager().GetString(Localizer.Lookup(306824958), resourceCulture);
    }
    
    internal static string LocalizedText040() {
        return ResourceManager().GetString(Localizer.Lookup(306824723), resourceCulture);
    }

    internal static string LocalizedText041() {
        return ResourceManager().GetString(Localizer.Lookup(306824756), resourceCulture);
    }
    
    internal static string LocalizedText042() {
        return ResourceManager().GetString(Localizer.Lookup(306824776), resourceCulture);
    }

    internal static string LocalizedText043() {
        return ResourceManager().GetString(Localizer.Lookup(306824810), resourceCulture);
    }
    
    internal static string LocalizedText044() {
        return ResourceManager().GetString(Localizer.Lookup(306824577), resourceCulture);
    }

    internal static string LocalizedText045() {
        return ResourceManager().GetString(Localizer.Lookup(306824623), resourceCulture);
    }
    
    internal static string LocalizedText046() {
        return ResourceManager().GetString(Localizer.Lookup(306824642), resourceCulture);
    }

    internal static string LocalizedText047() {
        return ResourceManager().GetString(Localizer.Lookup(306824672), resourceCulture);
    }
    
    internal static string LocalizedText048() {
        return ResourceManager().GetString(Localizer.Lookup(306824499), resourceCulture);
    }

    internal static string LocalizedText049() {
        return ResourceManager().GetString(Localizer.Lookup(306824536), resourceCulture);
    }
    
    internal static string LocalizedText050() {
        return ResourceManager().GetString(Localizer.Lookup(306824574), resourceCulture);
    }
    
    internal static string LocalizedText051() {
        return ResourceManager().GetString(Localizer.Lookup(306824336), resourceCulture);
    }
    
    internal static string LocalizedText052() {
        return ResourceManager().GetString(Localizer.Lookup(306824372), resourceCulture);
    }

    internal static string LocalizedText053() {
        return ResourceManager().GetString(Localizer.Lookup(306824399), resourceCulture);
    }
    
    internal static string LocalizedText054() {
        return ResourceManager().GetString(Localizer.Lookup(306824418), resourceCulture);
    }

    internal static string LocalizedText055() {
        return ResourceManager().GetString(Localizer.Lookup(306824197), resourceCulture);
    }
    
    internal static string LocalizedText056() {
        return ResourceManager().GetString(Localizer.Lookup(306824287), resourceCulture);
    }

    internal static string LocalizedText057() {
        return ResourceManager().GetString(Localizer.Lookup(306824261), resourceCulture);
    }
    
    internal static string LocalizedText058() {
        return ResourceManager().GetString(Localizer.Lookup(306824300), resourceCulture);
    }

    internal static string LocalizedText059() {
        return ResourceManager().GetString(Localizer.Lookup(306824074), resourceCulture);
    }
    
    internal static string LocalizedText060() {
        return ResourceManager().GetString(Localizer.Lookup(306824104), resourceCulture);
    }

    internal static string LocalizedText061() {
        return ResourceManager().GetString(Localizer.Lookup(306824156), resourceCulture);
    }
    
    internal static string LocalizedText062() {
        return ResourceManager().GetString(Localizer.Lookup(306824140), resourceCulture);
    }
    
    internal static string LocalizedText063() {
        return ResourceManager().GetString(Localizer.Lookup(306824167), resourceCulture);
    }
    
    internal static string LocalizedText064() {
        return ResourceManager().GetString(Localizer.Lookup(306823943), resourceCulture);
    }

    internal static string LocalizedText065() {
        return ResourceManager().GetString(Localizer.Lookup(306824026), resourceCulture);
    }
    
    internal static string LocalizedText066() {
        return ResourceManager().GetString(Localizer.Lookup(306824011), resourceCulture);
    }

    internal static string LocalizedText067() {
        return ResourceManager().GetString(Localizer.Lookup(306824035), resourceCulture);
    }
    
    internal static string LocalizedText068() {
        return ResourceManager().GetString(Localizer.Lookup(306823812), resourceCulture);
    }

    internal static string LocalizedText069() {
        return ResourceManager().GetString(Localizer.Lookup(306823896), resourceCulture);
    }
    
    internal static string LocalizedText070() {
        return ResourceManager().GetString(Localizer.Lookup(306823927), resourceCulture);
    }

    internal static string LocalizedText071() {
        return ResourceManager().GetString(Localizer.Lookup(306823692), resourceCulture);
    }
    
    internal static string LocalizedText072() {
        return ResourceManager().GetString(Localizer.Lookup(306823775), resourceCulture);
    }

    internal static string LocalizedText073() {
        return ResourceManager().GetString(Localizer.Lookup(306823800), resourceCulture);
    }
    
    internal static string LocalizedText074() {
        return ResourceManager().GetString(Localizer.Lookup(306823580), resourceCulture);
    }

    internal static string LocalizedText075() {
        return ResourceManager().GetString(Localizer.Lookup(306823607), resourceCulture);
    }
    
    internal static string LocalizedText076() {
        return ResourceManager().GetString(Localizer.Lookup(306823634), resourceCulture);
    }

    internal static string LocalizedText077() {
        return ResourceManager().GetString(Localizer.Lookup(306823677), resourceCulture);
    }
    
    internal static string LocalizedText078() {
        return ResourceManager().GetString(Localizer.Lookup(306823453), resourceCulture);
    }

    internal static string LocalizedText079() {
        return ResourceManager().GetString(Localizer.Lookup(306823481), resourceCulture);
    }
    
    internal static string LocalizedText080() {
        return ResourceManager().GetString(Localizer.Lookup(306823460), resourceCulture);
    }

    internal static string LocalizedText081() {
        return ResourceManager().GetString(Localizer.Lookup(306823551), resourceCulture);
    }
    
    internal static string LocalizedText082() {
        return ResourceManager().GetString(Localizer.Lookup(306823315), resourceCulture);
    }

    internal static string LocalizedText083() {
        return ResourceManager().GetString(Localizer.Lookup(306823357), resourceCulture);
    }
    
    internal static string LocalizedText084() {
        return ResourceManager().GetString(Localizer.Lookup(306823387), resourceCulture);
    }

    internal static string LocalizedText085() {
        return ResourceManager().GetString(Localizer.Lookup(306823380), resourceCulture);
    }
    
    internal static string LocalizedText086() {
        return ResourceManager().GetString(Localizer.Lookup(306823409), resourceCulture);
    }

    internal static string LocalizedText087() {
        return ResourceManager().GetString(Localizer.Lookup(306823187), resourceCulture);
    }
    
    internal static string LocalizedText088() {
        return ResourceManager().GetString(Localizer.Lookup(306823229), resourceCulture);
    }

    internal static string LocalizedText089() {
        return ResourceManager().GetString(Localizer.Lookup(306823206), resourceCulture);
    }
    
    internal static string LocalizedText090() {
        return ResourceManager().GetString(Localizer.Lookup(306823234), resourceCulture);
    }

    internal static string LocalizedText091() {
        return ResourceManager().GetString(Localizer.Lookup(306823276), resourceCulture);
    }
    
    internal static string LocalizedText092() {
        return ResourceManager().GetString(Localizer.Lookup(306823060), resourceCulture);
    }

    internal static string LocalizedText093() {
        return ResourceManager().GetString(Localizer.Lookup(306823098), resourceCulture);
    }
    
    internal static string LocalizedText094() {
        return ResourceManager().GetString(Localizer.Lookup(306823114), resourceCulture);
    }

    internal static string LocalizedText095() {
        return ResourceManager().GetString(Localizer.Lookup(306822931), resourceCulture);
    }
    
    internal static string LocalizedText096() {
        return ResourceManager().GetString(Localizer.Lookup(306822952), resourceCulture);
    }

    internal static string LocalizedText097() {
        return ResourceManager().GetString(Localizer.Lookup(306822976), resourceCulture);
    }
    
    internal static string LocalizedText098() {
        return ResourceManager().GetString(Localizer.Lookup(306822812), resourceCulture);
    }

    internal static string LocalizedText099() {
        return ResourceManager().GetString(Localizer.Lookup(306822829), resourceCulture);
    }
    
    internal static string LocalizedText100() {
        return ResourceManager().GetString(Localizer.Lookup(306822870), resourceCulture);
    }

    internal static string LocalizedText101() {
        return ResourceManager().GetString(Localizer.Lookup(306822896), resourceCulture);
    }
    
    internal static string LocalizedText102() {
        return ResourceManager().GetString(Localizer.Lookup(306822683), resourceCulture);
    }

    internal static string LocalizedText103() {
        return ResourceManager().GetString(Localizer.Lookup(306822663), resourceCulture);
    }
    
    internal static string LocalizedText104() {
        return ResourceManager().GetString(Localizer.Lookup(306822709), resourceCulture);
    }

    internal static string LocalizedText105() {
        return ResourceManager().GetString(Localizer.Lookup(306822748), resourceCulture);
    }
    
    internal static string LocalizedText106() {
        return ResourceManager().GetString(Localizer.Lookup(306822727), resourceCulture);
    }

    internal static string LocalizedText107() {
        return ResourceManager().GetString(Localizer.Lookup(306822773), resourceCulture);
    }
    
    internal static string LocalizedText108() {
        return ResourceManager().GetString(Localizer.Lookup(306822556), resourceCulture);
    }

    internal static string LocalizedText109() {
        return ResourceManager().GetString(Localizer.Lookup(306822531), resourceCulture);
    }
    
    internal static string LocalizedText110() {
        return ResourceManager().GetString(Localizer.Lookup(306822571), resourceCulture);
    }

    internal static string LocalizedText111() {
        return ResourceManager().GetString(Localizer.Lookup(306822617), resourceCulture);
    }
    
    internal static string LocalizedText112() {
        return ResourceManager().GetString(Localizer.Lookup(306822592), resourceCulture);
    }

    internal static string LocalizedText113() {
        return ResourceManager().GetString(Localizer.Lookup(306822633), resourceCulture);
    }
    
    internal static string LocalizedText114() {
        return ResourceManager().GetString(Localizer.Lookup(306822411), resourceCulture);
    }

    internal static string LocalizedText115() {
        return ResourceManager().GetString(Localizer.Lookup(306822460), resourceCulture);
    }
    
    internal static string LocalizedText116() {
        return ResourceManager().GetString(Localizer.Lookup(306822494), resourceCulture);
    }

    internal static string LocalizedText117() {
        return ResourceManager().GetString(Localizer.Lookup(306822465), resourceCulture);
    }
    
    internal static string LocalizedText118() {
        return ResourceManager().GetString(Localizer.Lookup(306822509), resourceCulture);
    }

    internal static string LocalizedText119() {
        return ResourceManager().GetString(Localizer.Lookup(306822283), resourceCulture);
    }
    
    internal static string LocalizedText120() {
        return ResourceManager().GetString(Localizer.Lookup(306822314), resourceCulture);
    }
    
    internal static string LocalizedText121() {
        return ResourceManager().GetString(Localizer.Lookup(306822360), resourceCulture);
    }

    internal static string LocalizedText122() {
        return ResourceManager().GetString(Localizer.Lookup(306822343), resourceCulture);
    }
    
    internal static string LocalizedText123() {
        return ResourceManager().GetString(Localizer.Lookup(306822376), resourceCulture);
    }
    
    internal static string LocalizedText124() {
        return ResourceManager().GetString(Localizer.Lookup(306822154), resourceCulture);
    }

    internal static string LocalizedText125() {
        return ResourceManager().GetString(Localizer.Lookup(306822204), resourceCulture);
    }
    
    internal static string LocalizedText126() {
        return ResourceManager().GetString(Localizer.Lookup(306822239), resourceCulture);
    }
    
    internal static string LocalizedText127() {
        return ResourceManager().GetString(Localizer.Lookup(306822220), resourceCulture);
    }

    internal static string LocalizedText128() {
        return ResourceManager().GetString(Localizer.Lookup(306822250), resourceCulture);
    }
    
    internal static string LocalizedText129() {
        return ResourceManager().GetString(Localizer.Lookup(306822033), resourceCulture);
    }

    internal static string LocalizedText130() {
        return ResourceManager().GetString(Localizer.Lookup(306822067), resourceCulture);
    }
    
    internal static string LocalizedText131() {
        return ResourceManager().GetString(Localizer.Lookup(306822104), resourceCulture);
    }

    internal static string LocalizedText132() {
        return ResourceManager().GetString(Localizer.Lookup(306822139), resourceCulture);
    }
    
    internal static string LocalizedText133() {
        return ResourceManager().GetString(Localizer.Lookup(306822112), resourceCulture);
    }

    internal static string LocalizedText134() {
        return ResourceManager().GetString(Localizer.Lookup(306821896), resourceCulture);
    }
    
    internal static string LocalizedText135() {
        return ResourceManager().GetString(Localizer.Lookup(306821939), resourceCulture);
    }
    
    internal static string LocalizedText136() {
        return ResourceManager().GetString(Localizer.Lookup(306821977), resourceCulture);
    }
    
    internal static string LocalizedText137() {
        return ResourceManager().GetString(Localizer.Lookup(306821958), resourceCulture);
    }
    
    internal static string LocalizedText138() {
        return ResourceManager().GetString(Localizer.Lookup(306821997), resourceCulture);
    }
    
    internal static string LocalizedText139() {
        return ResourceManager().GetString(Localizer.Lookup(306821771), resourceCulture);
    }
    
    internal static string LocalizedText140() {
        return ResourceManager().GetString(Localizer.Lookup(306821800), resourceCulture);
    }
    
    internal static string LocalizedText141() {
        return ResourceManager().GetString(Localizer.Lookup(306821845), resourceCulture);
    }

    internal static string LocalizedText142() {
        return ResourceManager().GetString(Localizer.Lookup(306821859), resourceCulture);
    }
    
    internal static string LocalizedText143() {
        return ResourceManager().GetString(Localizer.Lookup(306821689), resourceCulture);
    }

    internal static string LocalizedText144() {
        return ResourceManager().GetString(Localizer.Lookup(306821707), resourceCulture);
    }
    
    internal static string LocalizedText145() {
        return ResourceManager().GetString(Localizer.Lookup(306821530), resourceCulture);
    }

    internal static string LocalizedText146() {
        return ResourceManager().GetString(Localizer.Lookup(306821553), resourceCulture);
    }
    
    internal static string LocalizedText147() {
        return ResourceManager().GetString(Localizer.Lookup(306821569), resourceCulture);
    }

    internal static string LocalizedText148() {
        return ResourceManager().GetString(Localizer.Lookup(306821607), resourceCulture);
    }
    
    internal static string LocalizedText149() {
        return ResourceManager().GetString(Localizer.Lookup(306821433), resourceCulture);
    }

    internal static string LocalizedText150() {
        return ResourceManager().GetString(Localizer.Lookup(306821456), resourceCulture);
    }
    
    internal static string LocalizedText151() {
        return ResourceManager().GetString(Localizer.Lookup(306821481), resourceCulture);
    }
    
    internal static string LocalizedText152() {
        return ResourceManager().GetString(Localizer.Lookup(306821254), resourceCulture);
    }
    
    internal static string LocalizedText153() {
        return ResourceManager().GetString(Localizer.Lookup(306821328), resourceCulture);
    }

    internal static string LocalizedText154() {
        return ResourceManager().GetString(Localizer.Lookup(306821358), resourceCulture);
    }
    
    internal static string LocalizedText155() {
        return ResourceManager().GetString(Localizer.Lookup(306821132), resourceCulture);
    }

    internal static string LocalizedText156() {
        return ResourceManager().GetString(Localizer.Lookup(306821158), resourceCulture);
    }
    
    internal static string LocalizedText157() {
        return ResourceManager().GetString(Localizer.Lookup(306821245), resourceCulture);
    }

    internal static string LocalizedText158() {
        return ResourceManager().GetString(Localizer.Lookup(306821014), resourceCulture);
    }
    
    internal static string LocalizedText159() {
        return ResourceManager().GetString(Localizer.Lookup(306821027), resourceCulture);
    }

    internal static string LocalizedText160() {
        return ResourceManager().GetString(Localizer.Lookup(306821117), resourceCulture);
    }
    
    internal static string LocalizedText161() {
        return ResourceManager().GetString(Localizer.Lookup(306821103), resourceCulture);
    }

    internal static string LocalizedText162() {
        return ResourceManager().GetString(Localizer.Lookup(306820892), resourceCulture);
    }
    
    internal static string LocalizedText163() {
        return ResourceManager().GetString(Localizer.Lookup(306820871), resourceCulture);
    }

    internal static string LocalizedText164() {
        return ResourceManager().GetString(Localizer.Lookup(306820908), resourceCulture);
    }
    
    internal static string LocalizedText165() {
        return ResourceManager().GetString(Localizer.Lookup(306820945), resourceCulture);
    }

    internal static string LocalizedText166() {
        return ResourceManager().GetString(Localizer.Lookup(306820960), resourceCulture);
    }
    
    internal static string LocalizedText167() {
        return ResourceManager().GetString(Localizer.Lookup(306820786), resourceCulture);
    }

    internal static string LocalizedText168() {
        return ResourceManager().GetString(Localizer.Lookup(306820800), resourceCulture);
    }
    
    internal static string LocalizedText169() {
        return ResourceManager().GetString(Localizer.Lookup(306820619), resourceCulture);
    }

    internal static string LocalizedText170() {
        return ResourceManager().GetString(Localizer.Lookup(306820647), resourceCulture);
    }
    
    internal static string LocalizedText171() {
        return ResourceManager().GetString(Localizer.Lookup(306820727), resourceCulture);
    }
    
    internal static string LocalizedText172() {
        return ResourceManager().GetString(Localizer.Lookup(306820484), resourceCulture);
    }
    
    internal static string LocalizedText173() {
        return ResourceManager().GetString(Localizer.Lookup(306820563), resourceCulture);
    }

    internal static string LocalizedText174() {
        return ResourceManager().GetString(Localizer.Lookup(306820590), resourceCulture);
    }
    
    internal static string LocalizedText175() {
        return ResourceManager().GetString(Localizer.Lookup(306820414), resourceCulture);
    }

    internal static string LocalizedText176() {
        return ResourceManager().GetString(Localizer.Lookup(306820442), resourceCulture);
    }
    
    internal static string LocalizedText177() {
        return ResourceManager().GetString(Localizer.Lookup(306820417), resourceCulture);
    }

    internal static string LocalizedText178() {
        return ResourceManager().GetString(Localizer.Lookup(306820469), resourceCulture);
    }
    
    internal static string LocalizedText179() {
        return ResourceManager().GetString(Localizer.Lookup(306820231), resourceCulture);
    }

    internal static string LocalizedText180() {
        return ResourceManager().GetString(Localizer.Lookup(306820306), resourceCulture);
    }
    
    internal static string LocalizedText181() {
        return ResourceManager().GetString(Localizer.Lookup(306820321), resourceCulture);
    }

    internal static string LocalizedText182() {
        return ResourceManager().GetString(Localizer.Lookup(306820149), resourceCulture);
    }
    
    internal static string LocalizedText183() {
        return ResourceManager().GetString(Localizer.Lookup(306820178), resourceCulture);
    }

    internal static string LocalizedText184() {
        return ResourceManager().GetString(Localizer.Lookup(306820208), resourceCulture);
    }
    
    internal static string LocalizedText185() {
        return ResourceManager().GetString(Localizer.Lookup(306819992), resourceCulture);
    }

    internal static string LocalizedText186() {
        return ResourceManager().GetString(Localizer.Lookup(306819971), resourceCulture);
    }
    
    internal static string LocalizedText187() {
        return ResourceManager().GetString(Localizer.Lookup(306820018), resourceCulture);
    }

    internal static string LocalizedText188() {
        return ResourceManager().GetString(Localizer.Lookup(306820000), resourceCulture);
    }
    
    internal static string LocalizedText189() {
        return ResourceManager().GetString(Localizer.Lookup(306820041), resourceCulture);
    }

    internal static string LocalizedText190() {
        return ResourceManager().GetString(Localizer.Lookup(306820093), resourceCulture);
    }
    
    internal static string LocalizedText191() {
        return ResourceManager().GetString(Localizer.Lookup(306820066), resourceCulture);
    }

    internal static string LocalizedText192() {
        return ResourceManager().GetString(Localizer.Lookup(306819860), resourceCulture);
    }
    
    internal static string LocalizedText193() {
        return ResourceManager().GetString(Localizer.Lookup(306819902), resourceCulture);
    }

    internal static string LocalizedText194() {
        return ResourceManager().GetString(Localizer.Lookup(306819933), resourceCulture);
    }
    
    internal static string LocalizedText195() {
        return ResourceManager().GetString(Localizer.Lookup(306819910), resourceCulture);
    }

    internal static string LocalizedText196() {
        return ResourceManager().GetString(Localizer.Lookup(306819951), resourceCulture);
    }
    
    internal static string LocalizedText197() {
        return ResourceManager().GetString(Localizer.Lookup(306819733), resourceCulture);
    }

    internal static string LocalizedText198() {
        return ResourceManager().GetString(Localizer.Lookup(306819774), resourceCulture);
    }
    
    internal static string LocalizedText199() {
        return ResourceManager().GetString(Localizer.Lookup(306819751), resourceCulture);
    }

    internal static string LocalizedText200() {
        return ResourceManager().GetString(Localizer.Lookup(306819784), resourceCulture);
    }
    
    internal static string LocalizedText201() {
        return ResourceManager().GetString(Localizer.Lookup(306819825), resourceCulture);
    }
    
    internal static string LocalizedText202() {
        return ResourceManager().GetString(Localizer.Lookup(306819814), resourceCulture);
    }

    internal static string LocalizedText203() {
        return ResourceManager().GetString(Localizer.Lookup(306819596), resourceCulture);
    }
    
    internal static string LocalizedText204() {
        return ResourceManager().GetString(Localizer.Lookup(306819632), resourceCulture);
    }
    
    internal static string LocalizedText205() {
        return ResourceManager().GetString(Localizer.Lookup(306819620), resourceCulture);
    }

    internal static string LocalizedText206() {
        return ResourceManager().GetString(Localizer.Lookup(306819662), resourceCulture);
    }
    
    internal static string LocalizedText207() {
        return ResourceManager().GetString(Localizer.Lookup(306819691), resourceCulture);
    }

    internal static string LocalizedText208() {
        return ResourceManager().GetString(Localizer.Lookup(306819473), resourceCulture);
    }
    
    internal static string LocalizedText209() {
        return ResourceManager().GetString(Localizer.Lookup(306819505), resourceCulture);
    }

    internal static string LocalizedText210() {
        return ResourceManager().GetString(Localizer.Lookup(306819551), resourceCulture);
    }
    
    internal static string LocalizedText211() {
        return ResourceManager().GetString(Localizer.Lookup(306819578), resourceCulture);
    }

    internal static string LocalizedText212() {
        return ResourceManager().GetString(Localizer.Lookup(306819555), resourceCulture);
    }
    
    internal static string LocalizedText213() {
        return ResourceManager().GetString(Localizer.Lookup(306819330), resourceCulture);
    }
    
    internal static string LocalizedText214() {
        return ResourceManager().GetString(Localizer.Lookup(306819375), resourceCulture);
    }
    
    internal static string LocalizedText215() {
        return ResourceManager().GetString(Localizer.Lookup(306819404), resourceCulture);
    }

    internal static string LocalizedText216() {
        return ResourceManager().GetString(Localizer.Lookup(306819439), resourceCulture);
    }
    
    internal static string LocalizedText217() {
        return ResourceManager().GetString(Localizer.Lookup(306819214), resourceCulture);
    }

    internal static string LocalizedText218() {
        return ResourceManager().GetString(Localizer.Lookup(306819243), resourceCulture);
    }
    
    internal static string LocalizedText219() {
        return ResourceManager().GetString(Localizer.Lookup(306819292), resourceCulture);
    }

    internal static string LocalizedText220() {
        return ResourceManager().GetString(Localizer.Lookup(306819313), resourceCulture);
    }
    
    internal static string LocalizedText221() {
        return ResourceManager().GetString(Localizer.Lookup(306819100), resourceCulture);
    }

    internal static string LocalizedText222() {
        return ResourceManager().GetString(Localizer.Lookup(306819135), resourceCulture);
    }
    
    internal static string LocalizedText223() {
        return ResourceManager().GetString(Localizer.Lookup(306819162), resourceCulture);
    }

    internal static string LocalizedText224() {
        return ResourceManager().GetString(Localizer.Lookup(306819141), resourceCulture);
    }
    
    internal static string LocalizedText225() {
        return ResourceManager().GetString(Localizer.Lookup(306819169), resourceCulture);
    }
    
    internal static string LocalizedText226() {
        return ResourceManager().GetString(Localizer.Lookup(306818964), resourceCulture);
    }
    
    internal static string LocalizedText227() {
        return ResourceManager().GetString(Localizer.Lookup(306818998), resourceCulture);
    }
    
    internal static string LocalizedText228() {
        return ResourceManager().GetString(Localizer.Lookup(306819030), resourceCulture);
    }
    
    internal static string LocalizedText229() {
        return ResourceManager().GetString(Localizer.Lookup(306819061), resourceCulture);
    }

    internal static string LocalizedText230() {
        return ResourceManager().GetString(Localizer.Lookup(306818833), resourceCulture);
    }
    
    internal static string LocalizedText231() {
        return ResourceManager().GetString(Localizer.Lookup(306818872), resourceCulture);
    }

    internal static string LocalizedText232() {
        return ResourceManager().GetString(Localizer.Lookup(306818891), resourceCulture);
    }
    
    internal static string LocalizedText233() {
        return ResourceManager().GetString(Localizer.Lookup(306818922), resourceCulture);
    }
    
    internal static string LocalizedText234() {
        return ResourceManager().GetString(Localizer.Lookup(306818690), resourceCulture);
    }
    
    internal static string LocalizedText235() {
        return ResourceManager().GetString(Localizer.Lookup(306818720), resourceCulture);
    }
    
    internal static string LocalizedText236() {
        return ResourceManager().GetString(Localizer.Lookup(306818752), resourceCulture);
    }
    
    internal static string LocalizedText237() {
        return ResourceManager().GetString(Localizer.Lookup(306818578), resourceCulture);
    }

    internal static string LocalizedText238() {
        return ResourceManager().GetString(Localizer.Lookup(306818597), resourceCulture);
    }
    
    internal static string LocalizedText239() {
        return ResourceManager().GetString(Localizer.Lookup(306818673), resourceCulture);
    }

    internal static string LocalizedText240() {
        return ResourceManager().GetString(Localizer.Lookup(306818451), resourceCulture);
    }
    
    internal static string LocalizedText241() {
        return ResourceManager().GetString(Localizer.Lookup(306818483), resourceCulture);
    }
    
    internal static string LocalizedText242() {
        return ResourceManager().GetString(Localizer.Lookup(306818514), resourceCulture);
    }
    
    internal static string LocalizedText243() {
        return ResourceManager().GetString(Localizer.Lookup(306818554), resourceCulture);
    }

    internal static string LocalizedText244() {
        return ResourceManager().GetString(Localizer.Lookup(306818322), resourceCulture);
    }
    
    internal static string LocalizedText245() {
        return ResourceManager().GetString(Localizer.Lookup(306818352), resourceCulture);
    }

    internal static string LocalizedText246() {
        return ResourceManager().GetString(Localizer.Lookup(306818382), resourceCulture);
    }
    
    internal static string LocalizedText247() {
        return ResourceManager().GetString(Localizer.Lookup(306818415), resourceCulture);
    }

    internal static string LocalizedText248() {
        return ResourceManager().GetString(Localizer.Lookup(306818234), resourceCulture);
    }
    
    internal static string LocalizedText249() {
        return ResourceManager().GetString(Localizer.Lookup(306818261), resourceCulture);
    }

    internal static string LocalizedText250() {
        return ResourceManager().GetString(Localizer.Lookup(306818286), resourceCulture);
    }
    
    internal static string LocalizedText251() {
        return ResourceManager().GetString(Localizer.Lookup(306818054), resourceCulture);
    }
    
    internal static string LocalizedText252() {
        return ResourceManager().GetString(Localizer.Lookup(306818139), resourceCulture);
    }
    
    internal static string LocalizedText253() {
        return ResourceManager().GetString(Localizer.Lookup(306818155), resourceCulture);
    }

    internal static string LocalizedText254() {
        return ResourceManager().GetString(Localizer.Lookup(306817921), resourceCulture);
    }
    
    internal static string LocalizedText255() {
        return ResourceManager().GetString(Localizer.Lookup(306817957), resourceCulture);
    }

    internal static string LocalizedText256() {
        return ResourceManager().GetString(Localizer.Lookup(306817999), resourceCulture);
    }
    
    internal static string LocalizedText257() {
        return ResourceManager().GetString(Localizer.Lookup(306818037), resourceCulture);
    }

    internal static string LocalizedText258() {
        return ResourceManager().GetString(Localizer.Lookup(306817814), resourceCulture);
    }
    
    internal static string LocalizedText259() {
        return ResourceManager().GetString(Localizer.Lookup(306817841), resourceCulture);
    }

    internal static string LocalizedText260() {
        return ResourceManager().GetString(Localizer.Lookup(306817870), resourceCulture);
    }
    
    internal static string LocalizedText261() {
        return ResourceManager().GetString(Localizer.Lookup(306817692), resourceCulture);
    }

    internal static string LocalizedText262() {
        return ResourceManager().GetString(Localizer.Lookup(306817676), resourceCulture);
    }
    
    internal static string LocalizedText263() {
        return ResourceManager().GetString(Localizer.Lookup(306817715), resourceCulture);
    }

    internal static string LocalizedText264() {
        return ResourceManager().GetString(Localizer.Lookup(306817699), resourceCulture);
    }
    
    internal static string LocalizedText265() {
        return ResourceManager().GetString(Localizer.Lookup(306817734), resourceCulture);
    }
    
    internal static string LocalizedText266() {
        return ResourceManager().GetString(Localizer.Lookup(306817567), resourceCulture);
    }
    
    internal static string LocalizedText267() {
        return ResourceManager().GetString(Localizer.Lookup(306817584), resourceCulture);
    }

    internal static string LocalizedText268() {
        return ResourceManager().GetString(Localizer.Lookup(306817613), resourceCulture);
    }
    
    internal static string LocalizedText269() {
        return ResourceManager().GetString(Localizer.Lookup(306817427), resourceCulture);
    }

    internal static string LocalizedText270() {
        return ResourceManager().GetString(Localizer.Lookup(306817468), resourceCulture);
    }
    
    internal static string LocalizedText271() {
        return ResourceManager().GetString(Localizer.Lookup(306817489), resourceCulture);
    }

    internal static string LocalizedText272() {
        return ResourceManager().GetString(Localizer.Lookup(306817515), resourceCulture);
    }
    
    internal static string LocalizedText273() {
        return ResourceManager().GetString(Localizer.Lookup(306817288), resourceCulture);
    }

    internal static string LocalizedText274() {
        return ResourceManager().GetString(Localizer.Lookup(306817313), resourceCulture);
    }
    
    internal static string LocalizedText275() {
        return ResourceManager().GetString(Localizer.Lookup(306817407), resourceCulture);
    }

    internal static string LocalizedText276() {
        return ResourceManager().GetString(Localizer.Lookup(306817175), resourceCulture);
    }
    
    internal static string LocalizedText277() {
        return ResourceManager().GetString(Localizer.Lookup(306817184), resourceCulture);
    }
    
    internal static string LocalizedText278() {
        return ResourceManager().GetString(Localizer.Lookup(306817239), resourceCulture);
    }
    
    internal static string LocalizedText279() {
        return ResourceManager().GetString(Localizer.Lookup(306817223), resourceCulture);
    }

    internal static string LocalizedText280() {
        return ResourceManager().GetString(Localizer.Lookup(306817271), resourceCulture);
    }
    
    internal static string LocalizedText281() {
        return ResourceManager().GetString(Localizer.Lookup(306817055), resourceCulture);
    }
    
    internal static string LocalizedText282() {
        return ResourceManager().GetString(Localizer.Lookup(306817024), resourceCulture);
    }
    
    internal static string LocalizedText283() {
        return ResourceManager().GetString(Localizer.Lookup(306817065), resourceCulture);
    }
    
    internal static string LocalizedText284() {
        return ResourceManager().GetString(Localizer.Lookup(306817090), resourceCulture);
    }
    
    internal static string LocalizedText285() {
        return ResourceManager().GetString(Localizer.Lookup(306816922), resourceCulture);
    }
    
    internal static string LocalizedText286() {
        return ResourceManager().GetString(Localizer.Lookup(306816946), resourceCulture);
    }
    
    internal static string LocalizedText287() {
        return ResourceManager().GetString(Localizer.Lookup(306816980), resourceCulture);
    }
    
    internal static string LocalizedText288() {
        return ResourceManager().GetString(Localizer.Lookup(306817004), resourceCulture);
    }
    
    internal static string LocalizedText289() {
        return ResourceManager().GetString(Localizer.Lookup(306816826), resourceCulture);
    }
    
    internal static string LocalizedText290() {
        return ResourceManager().GetString(Localizer.Lookup(306816850), resourceCulture);
    }
    
    internal static string LocalizedText291() {
        return ResourceManager().GetString(Localizer.Lookup(306816874), resourceCulture);
    }
    
    internal static string LocalizedText292() {
        return ResourceManager().GetString(Localizer.Lookup(306816643), resourceCulture);
    }
    
    internal static string LocalizedText293() {
        return ResourceManager().GetString(Localizer.Lookup(306816729), resourceCulture);
    }
    
    internal static string LocalizedText294() {
        return ResourceManager().GetString(Localizer.Lookup(306816752), resourceCulture);
    }
    
    internal static string LocalizedText295() {
        return ResourceManager().GetString(Localizer.Lookup(306816518), resourceCulture);
    }
    
    internal static string LocalizedText296() {
        return ResourceManager().GetString(Localizer.Lookup(306816595), resourceCulture);
    }

    internal static string LocalizedText297() {
        return ResourceManager().GetString(Localizer.Lookup(306816638), resourceCulture);
    }
    
    internal static string LocalizedText298() {
        return ResourceManager().GetString(Localizer.Lookup(306816415), resourceCulture);
    }
    
    internal static string LocalizedText299() {
        return ResourceManager().GetString(Localizer.Lookup(306816441), resourceCulture);
    }
    
    internal static string LocalizedText300() {
        return ResourceManager().GetString(Localizer.Lookup(306816472), resourceCulture);
    }
    
    internal static string LocalizedText301() {
        return ResourceManager().GetString(Localizer.Lookup(306816506), resourceCulture);
    }
    
    internal static string LocalizedText302() {
        return ResourceManager().GetString(Localizer.Lookup(306816287), resourceCulture);
    }
    
    internal static string LocalizedText303() {
        return ResourceManager().GetString(Localizer.Lookup(306816305), resourceCulture);
    }
    
    internal static string LocalizedText304() {
        return ResourceManager().GetString(Localizer.Lookup(306816349), resourceCulture);
    }
    
    internal static string LocalizedText305() {
        return ResourceManager().GetString(Localizer.Lookup(306816377), resourceCulture);
    }
    
    internal static string LocalizedText306() {
        return ResourceManager().GetString(Localizer.Lookup(306816358), resourceCulture);
    }
    
    internal static string LocalizedText307() {
        return ResourceManager().GetString(Localizer.Lookup(306816129), resourceCulture);
    }
    
    internal static string LocalizedText308() {
        return ResourceManager().GetString(Localizer.Lookup(306816171), resourceCulture);
    }
    
    internal static string LocalizedText309() {
        return ResourceManager().GetString(Localizer.Lookup(306816210), resourceCulture);
    }
    
    internal static string LocalizedText310() {
        return ResourceManager().GetString(Localizer.Lookup(306816198), resourceCulture);
    }
    
    internal static string LocalizedText311() {
        return ResourceManager().GetString(Localizer.Lookup(306816231), resourceCulture);
    }
    
    internal static string LocalizedText312() {
        return ResourceManager().GetString(Localizer.Lookup(306816009), resourceCulture);
    }
    
    internal static string LocalizedText313() {
        return ResourceManager().GetString(Localizer.Lookup(306816050), resourceCulture);
    }
    
    internal static string LocalizedText314() {
        return ResourceManager().GetString(Localizer.Lookup(306816037), resourceCulture);
    }
    
    internal static string LocalizedText315() {
        return ResourceManager().GetString(Localizer.Lookup(306816073), resourceCulture);
    }
    
    internal static string LocalizedText316() {
        return ResourceManager().GetString(Localizer.Lookup(306816113), resourceCulture);
    }
    
    internal static string LocalizedText317() {
        return ResourceManager().GetString(Localizer.Lookup(306815897), resourceCulture);
    }
    
    internal static string LocalizedText318() {
        return ResourceManager().GetString(Localizer.Lookup(306815875), resourceCulture);
    }
    
    internal static string LocalizedText319() {
        return ResourceManager().GetString(Localizer.Lookup(306815907), resourceCulture);
    }
    
    internal static string LocalizedText320() {
        return ResourceManager().GetString(Localizer.Lookup(306815958), resourceCulture);
    }
    
    internal static string LocalizedText321() {
        return ResourceManager().GetString(Localizer.Lookup(306815987), resourceCulture);
    }
    
    internal static string LocalizedText322() {
        return ResourceManager().GetString(Localizer.Lookup(306815765), resourceCulture);
    }
    
    internal static string LocalizedText323() {
        return ResourceManager().GetString(Localizer.Lookup(306815793), resourceCulture);
    }
    
    internal static string LocalizedText324() {
        return ResourceManager().GetString(Localizer.Lookup(306815833), resourceCulture);
    }
    
    internal static string LocalizedText325() {
        return ResourceManager().GetString(Localizer.Lookup(306815812), resourceCulture);
    }
    
    internal static string LocalizedText326() {
        return ResourceManager().GetString(Localizer.Lookup(306815843), resourceCulture);
    }
    
    internal static string LocalizedText327() {
        return ResourceManager().GetString(Localizer.Lookup(306815623), resourceCulture);
    }
    
    internal static string LocalizedText328() {
        return ResourceManager().GetString(Localizer.Lookup(306815649), resourceCulture);
    }
    
    internal static string LocalizedText329() {
        return ResourceManager().GetString(Localizer.Lookup(306815695), resourceCulture);
    }
    
    internal static string LocalizedText330() {
        return ResourceManager().GetString(Localizer.Lookup(306815714), resourceCulture);
    }
    
    internal static string LocalizedText331() {
        return ResourceManager().GetString(Localizer.Lookup(306815509), resourceCulture);
    }
    
    internal static string LocalizedText332() {
        return ResourceManager().GetString(Localizer.Lookup(306815551), resourceCulture);
    }
    
    internal static string LocalizedText333() {
        return ResourceManager().GetString(Localizer.Lookup(306815527), resourceCulture);
    }
    
    internal static string LocalizedText334() {
        return ResourceManager().GetString(Localizer.Lookup(306815553), resourceCulture);
    }
    
    internal static string LocalizedText335() {
        return ResourceManager().GetString(Localizer.Lookup(306815587), resourceCulture);
    }
    
    internal static string LocalizedText336() {
        return ResourceManager().GetString(Localizer.Lookup(306815381), resourceCulture);
    }
    
    internal static string LocalizedText337() {
        return ResourceManager().GetString(Localizer.Lookup(306815416), resourceCulture);
    }
    
    internal static string LocalizedText338() {
        return ResourceManager().GetString(Localizer.Lookup(306815451), resourceCulture);
    }
    
    internal static string LocalizedText339() {
        return ResourceManager().GetString(Localizer.Lookup(306815475), resourceCulture);
    }
    
    internal static string LocalizedText340() {
        return ResourceManager().GetString(Localizer.Lookup(306815456), resourceCulture);
    }
    
    internal static string LocalizedText341() {
        return ResourceManager().GetString(Localizer.Lookup(306815234), resourceCulture);
    }
    
    internal static string LocalizedText342() {
        return ResourceManager().GetString(Localizer.Lookup(306815275), resourceCulture);
    }
    
    internal static string LocalizedText343() {
        return ResourceManager().GetString(Localizer.Lookup(306815319), resourceCulture);
    }
    
    internal static string LocalizedText344() {
        return ResourceManager().GetString(Localizer.Lookup(306815359), resourceCulture);
    }
    
    internal static string LocalizedText345() {
        return ResourceManager().GetString(Localizer.Lookup(306815132), resourceCulture);
    }
    
    internal static string LocalizedText346() {
        return ResourceManager().GetString(Localizer.Lookup(306815104), resourceCulture);
    }
    
    internal static string LocalizedText347() {
        return ResourceManager().GetString(Localizer.Lookup(306815157), resourceCulture);
    }
    
    internal static string LocalizedText348() {
        return ResourceManager().GetString(Localizer.Lookup(306815192), resourceCulture);
    }
    
    internal static string LocalizedText349() {
        return ResourceManager().GetString(Localizer.Lookup(306815180), resourceCulture);
    }
    
    internal static string LocalizedText350() {
        return ResourceManager().GetString(Localizer.Lookup(306815221), resourceCulture);
    }
    
    internal static string LocalizedText351() {
        return ResourceManager().GetString(Localizer.Lookup(306814994), resourceCulture);
    }
    
    internal static string LocalizedText352() {
        return ResourceManager().GetString(Localizer.Lookup(306815032), resourceCulture);
    }
    
    internal static string LocalizedText353() {
        return ResourceManager().GetString(Localizer.Lookup(306815067), resourceCulture);
    }
    
    internal static string LocalizedText354() {
        return ResourceManager().GetString(Localizer.Lookup(306815046), resourceCulture);
    }
    
    internal static string LocalizedText355() {
        return ResourceManager().GetString(Localizer.Lookup(306815084), resourceCulture);
    }
    
    internal static string LocalizedText356() {
        return ResourceManager().GetString(Localizer.Lookup(306814865), resourceCulture);
    }
    
    internal static string LocalizedText357() {
        return ResourceManager().GetString(Localizer.Lookup(306814909), resourceCulture);
    }
    
    internal static string LocalizedText358() {
        return ResourceManager().GetString(Localizer.Lookup(306814885), resourceCulture);
    }
    
    internal static string LocalizedText359() {
        return ResourceManager().GetString(Localizer.Lookup(306814913), resourceCulture);
    }
    
    internal static string LocalizedText360() {
        return ResourceManager().GetString(Localizer.Lookup(306814956), resourceCulture);
    }
    
    internal static string LocalizedText361() {
        return ResourceManager().GetString(Localizer.Lookup(306814724), resourceCulture);
    }
    
    internal static string LocalizedText362() {
        return ResourceManager().GetString(Localizer.Lookup(306814767), resourceCulture);
    }
    
    internal static string LocalizedText363() {
        return ResourceManager().GetString(Localizer.Lookup(306814812), resourceCulture);
    }
    
    internal static string LocalizedText364() {
        return ResourceManager().GetString(Localizer.Lookup(306814789), resourceCulture);
    }
    
    internal static string LocalizedText365() {
        return ResourceManager().GetString(Localizer.Lookup(306814830), resourceCulture);
    }
    
    internal static string LocalizedText366() {
        return ResourceManager().GetString(Localizer.Lookup(306814602), resourceCulture);
    }
    
    internal static string LocalizedText367() {
        return ResourceManager().GetString(Localizer.Lookup(306814655), resourceCulture);
    }
    
    internal static string LocalizedText368() {
        return ResourceManager().GetString(Localizer.Lookup(306814637), resourceCulture);
    }
    
    internal static string LocalizedText369() {
        return ResourceManager().GetString(Localizer.Lookup(306814676), resourceCulture);
    }
    
    internal static string LocalizedText370() {
        return ResourceManager().GetString(Localizer.Lookup(306814696), resourceCulture);
    }
    
    internal static string LocalizedText371() {
        return ResourceManager().GetString(Localizer.Lookup(306814487), resourceCulture);
    }
    
    internal static string LocalizedText372() {
        return ResourceManager().GetString(Localizer.Lookup(306814507), resourceCulture);
    }
    
    internal static string LocalizedText373() {
        return ResourceManager().GetString(Localizer.Lookup(306814546), resourceCulture);
    }
    
    internal static string LocalizedText374() {
        return ResourceManager().GetString(Localizer.Lookup(306814534), resourceCulture);
    }
    
    internal static string LocalizedText375() {
        return ResourceManager().GetString(Localizer.Lookup(306814571), resourceCulture);
    }
    
    internal static string LocalizedText376() {
        return ResourceManager().GetString(Localizer.Lookup(306814366), resourceCulture);
    }
    
    internal static string LocalizedText377() {
        return ResourceManager().GetString(Localizer.Lookup(306814337), resourceCulture);
    }
    
    internal static string LocalizedText378() {
        return ResourceManager().GetString(Localizer.Lookup(306814369), resourceCulture);
    }
    
    internal static string LocalizedText379() {
        return ResourceManager().GetString(Localizer.Lookup(306814421), resourceCulture);
    }
    
    internal static string LocalizedText380() {
        return ResourceManager().GetString(Localizer.Lookup(306814462), resourceCulture);
    }
    
    internal static string LocalizedText381() {
        return ResourceManager().GetString(Localizer.Lookup(306814236), resourceCulture);
    }
    
    internal static string LocalizedText382() {
        return ResourceManager().GetString(Localizer.Lookup(306814265), resourceCulture);
    }
    
    internal static string LocalizedText383() {
        return ResourceManager().GetString(Localizer.Lookup(306814291), resourceCulture);
    }
    
    internal static string LocalizedText384() {
        return ResourceManager().GetString(Localizer.Lookup(306814312), resourceCulture);
    }
    
    internal static string LocalizedText385() {
        return ResourceManager().GetString(Localizer.Lookup(306814082), resourceCulture);
    }
    
    internal static string LocalizedText386() {
        return ResourceManager().GetString(Localizer.Lookup(306814117), resourceCulture);
    }
    
    internal static string LocalizedText387() {
        return ResourceManager().GetString(Localizer.Lookup(306814149), resourceCulture);
    }
    
    internal static string LocalizedText388() {
        return ResourceManager().GetString(Localizer.Lookup(306813978), resourceCulture);
    }
    
    internal static string LocalizedText389() {
        return ResourceManager().GetString(Localizer.Lookup(306814009), resourceCulture);
    }
    
    internal static string LocalizedText390() {
        return ResourceManager().GetString(Localizer.Lookup(306814041), resourceCulture);
    }
    
    internal static string LocalizedText391() {
        return ResourceManager().GetString(Localizer.Lookup(306814073), resourceCulture);
    }
    
    internal static string LocalizedText392() {
        return ResourceManager().GetString(Localizer.Lookup(306813848), resourceCulture);
    }
    
    internal static string LocalizedText393() {
        return ResourceManager().GetString(Localizer.Lookup(306813885), resourceCulture);
    }
    
    internal static string LocalizedText394() {
        return ResourceManager().GetString(Localizer.Lookup(306813919), resourceCulture);
    }
    
    internal static string LocalizedText395() {
        return ResourceManager().GetString(Localizer.Lookup(306813949), resourceCulture);
    }
    
    internal static string LocalizedText396() {
        return ResourceManager().GetString(Localizer.Lookup(306813727), resourceCulture);
    }
    
    internal static string LocalizedText397() {
        return ResourceManager().GetString(Localizer.Lookup(306813753), resourceCulture);
    }
    
    internal static string LocalizedText398() {
        return ResourceManager().GetString(Localizer.Lookup(306813787), resourceCulture);
    }
    
    internal static string LocalizedText399() {
        return ResourceManager().GetString(Localizer.Lookup(306813766), resourceCulture);
    }
    
    internal static string LocalizedText400() {
        return ResourceManager().GetString(Localizer.Lookup(306813792), resourceCulture);
    }
    
    internal static string LocalizedText401() {
        return ResourceManager().GetString(Localizer.Lookup(306813585), resourceCulture);
    }
    
    internal static string LocalizedText402() {
        return ResourceManager().GetString(Localizer.Lookup(306813569), resourceCulture);
    }
    
    internal static string LocalizedText403() {
        return ResourceManager().GetString(Localizer.Lookup(306813607), resourceCulture);
    }
    
    internal static string LocalizedText404() {
        return ResourceManager().GetString(Localizer.Lookup(306813688), resourceCulture);
    }
    
    internal static string LocalizedText405() {
        return ResourceManager().GetString(Localizer.Lookup(306813664), resourceCulture);
    }
    
    internal static string LocalizedText406() {
        return ResourceManager().GetString(Localizer.Lookup(306813446), resourceCulture);
    }
    
    internal static string LocalizedText407() {
        return ResourceManager().GetString(Localizer.Lookup(306813473), resourceCulture);
    }
    
    internal static string LocalizedText408() {
        return ResourceManager().GetString(Localizer.Lookup(306813519), resourceCulture);
    }
    
    internal static string LocalizedText409() {
        return ResourceManager().GetString(Localizer.Lookup(306813544), resourceCulture);
    }
    
    internal static string LocalizedText410() {
        return ResourceManager().GetString(Localizer.Lookup(306813320), resourceCulture);
    }
    
    internal static string LocalizedText411() {
        return ResourceManager().GetString(Localizer.Lookup(306813356), resourceCulture);
    }
    
    internal static string LocalizedText412() {
        return ResourceManager().GetString(Localizer.Lookup(306813379), resourceCulture);
    }
    
    internal static string LocalizedText413() {
        return ResourceManager().GetString(Localizer.Lookup(306813409), resourceCulture);
    }
    
    internal static string LocalizedText414() {
        return ResourceManager().GetString(Localizer.Lookup(306813184), resourceCulture);
    }
    
    internal static string LocalizedText415() {
        return ResourceManager().GetString(Localizer.Lookup(306813220), resourceCulture);
    }
    
    internal static string LocalizedText416() {
        return ResourceManager().GetString(Localizer.Lookup(306813311), resourceCulture);
    }
    
    internal static string LocalizedText417() {
        return ResourceManager().GetString(Localizer.Lookup(306813085), resourceCulture);
    }
    
    internal static string LocalizedText418() {
        return ResourceManager().GetString(Localizer.Lookup(306813106), resourceCulture);
    }
    
    internal static string LocalizedText419() {
        return ResourceManager().GetString(Localizer.Lookup(306813134), resourceCulture);
    }
    
    internal static string LocalizedText420() {
        return ResourceManager().GetString(Localizer.Lookup(306813154), resourceCulture);
    }
    
    internal static string LocalizedText421() {
        return ResourceManager().GetString(Localizer.Lookup(306812984), resourceCulture);
    }
    
    internal static string LocalizedText422() {
        return ResourceManager().GetString(Localizer.Lookup(306813023), resourceCulture);
    }
    
    internal static string LocalizedText423() {
        return ResourceManager().GetString(Localizer.Lookup(306813049), resourceCulture);
    }
}
