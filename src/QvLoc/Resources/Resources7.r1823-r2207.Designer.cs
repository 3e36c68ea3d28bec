namespace QvLoc.Resources
{
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    public partial class Resources7 {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Dieses Tool optimiert die Layoutgeschwindigkeit und -qualität hierarchisch strukturierter Graphen. Ob die Stresswiederherstellung ergriffen wird, ist konfigurierbar und seine Einwirkungen können verstärkt werden. ähnelt.
        /// </summary>
        public static string r1823 {
            get {
                return ResourceManager.GetString("r1823", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r1824 {
            get {
                return ResourceManager.GetString("r1824", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r1825 {
            get {
                return ResourceManager.GetString("r1825", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Maximale Iterationen für automatisches Graph-Layout (6) ähnelt.
        /// </summary>
        public static string r1826 {
            get {
                return ResourceManager.GetString("r1826", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Geringere Werte ergeben schnellere, weniger optimale Ergebnisse. ähnelt.
        /// </summary>
        public static string r1827 {
            get {
                return ResourceManager.GetString("r1827", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn true, können die x/y-Koordinaten von Knoten zurückgesetzt werden. ähnelt.
        /// </summary>
        public static string r1828 {
            get {
                return ResourceManager.GetString("r1828", resourceCulture);
            }
        }
        
        public static string r1829 {
            get {
                return ResourceManager.GetString("r1829", resourceCulture);
            }
        }
        
        public static string r1830 {
            get {
                return ResourceManager.GetString("r1830", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r1831 {
            get {
                return ResourceManager.GetString("r1831", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1 ähnelt.
        /// </summary>
        public static string r1832 {
            get {
                return ResourceManager.GetString("r1832", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 10E-12 ähnelt.
        /// </summary>
        public static string r1833 {
            get {
                return ResourceManager.GetString("r1833", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Knoten beim Layout in Gruppen gruppieren. ähnelt.
        /// </summary>
        public static string r1834 {
            get {
                return ResourceManager.GetString("r1834", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Durchmesser der Ellipse, in deren Umfang Knoten platziert werden, wenn kreisförmiger Gitterrasteranordnung angewendet wird. ähnelt.
        /// </summary>
        public static string r1835 {
            get {
                return ResourceManager.GetString("r1835", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mehr als die Hälfte der nach der x- oder y-Synchronisation blockierten Knoten. ähnelt.
        /// </summary>
        public static string r1836 {
            get {
                return ResourceManager.GetString("r1836", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Bei true berücksichtigt der Layoutalgorithmus die Positionen des Links zu allen anderen Links und Knoten im Modell und weicht dabei nicht unbedingt von durch den Benutzer festgelegten Positionen der Verbindungen. ähnelt.
        /// </summary>
        public static string r1837 {
            get {
                return ResourceManager.GetString("r1837", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die horizontaleinheitlichen Abstände zwischen den Zeichen in Pixeln. ähnelt.
        /// </summary>
        public static string r1838 {
            get {
                return ResourceManager.GetString("r1838", resourceCulture);
            }
        }
        
        public static string r1839 {
            get {
                return ResourceManager.GetString("r1839", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Horizontaler Abstand zwischen Zeichenebenen in Pixeln ähnelt.
        /// </summary>
        public static string r1840 {
            get {
                return ResourceManager.GetString("r1840", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0,3 ähnelt.
        /// </summary>
        public static string r1841 {
            get {
                return ResourceManager.GetString("r1841", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die für die Grundlinie der Antialiasdarstellung zur Grundebene für die Antialiasdarstellung (höher als die Grundebene) ähnelt.
        /// </summary>
        public static string r1842 {
            get {
                return ResourceManager.GetString("r1842", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die für die Grundlinie der Antialiasdarstellung zur Antialiasdarstellungsobergrenze (höher als die Grundebene) der Antialiasdarstellung ähnelt.
        /// </summary>
        public static string r1843 {
            get {
                return ResourceManager.GetString("r1843", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die Seitenstärke des ungefüllten Bereichs des 3D-Kastens. ähnelt.
        /// </summary>
        public static string r1844 {
            get {
                return ResourceManager.GetString("r1844", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wird auf 2D eingestellt, wird 3D-Bereich immer in 2D gezeichnet. ähnelt.
        /// </summary>
        public static string r1845 {
            get {
                return ResourceManager.GetString("r1845", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0,5 ähnelt.
        /// </summary>
        public static string r1846 {
            get {
                return ResourceManager.GetString("r1846", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tiefe des 3D-Bereichs (weil aus der Perspektive des Seitenverhältnisses der Darstellungstiefen umgerechnet) ähnelt.
        /// </summary>
        public static string r1847 {
            get {
                return ResourceManager.GetString("r1847", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Feste Laufzeithöhe des 3D-Bereichs. ähnelt.
        /// </summary>
        public static string r1848 {
            get {
                return ResourceManager.GetString("r1848", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Der horizontale Bereich des 3D-Bereichs. ähnelt.
        /// </summary>
        public static string r1849 {
            get {
                return ResourceManager.GetString("r1849", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unter der Perspektive der Richtung des Augenpunkts oder der Mappingrichtung des 3D-Bereichs ähnelt.
        ///Perspektive der Richtung des Augenpunkts ähnelt.
        /// </summary>
        public static string r1850 {
            get {
                return ResourceManager.GetString("r1850", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kleinsten Möglichkeitsbogendurchmesser des Knotens. ähnelt.
        /// </summary>
        public static string r1851 {
            get {
                return ResourceManager.GetString("r1851", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die obere Grenze des Lagekreuz-Zeichnungsbereichs ähnelt.
        /// </summary>
        public static string r1852 {
            get {
                return ResourceManager.GetString("r1852", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gibt an, ob eine Linie für jede ausgewählte Accessor-Achse gezeichnet wird. ähnelt.
        /// </summary>
        public static string r1853 {
            get {
                return ResourceManager.GetString("r1853", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die LiveUpdate stoppen. ähnelt.
        /// </summary>
        public static string r1854 {
            get {
                return ResourceManager.GetString("r1854", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werte unter 1 ergeben eine kurze Verbindung. ähnelt.
        /// </summary>
        public static string r1855 {
            get {
                return ResourceManager.GetString("r1855", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 3 ähnelt.
        /// </summary>
        public static string r1856 {
            get {
                return ResourceManager.GetString("r1856", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Das Comboboxformat, konstonismäßig für die GlobalText-Eigenschaft. ähnelt.
        /// </summary>
        public static string r1857 {
            get {
                return ResourceManager.GetString("r1857", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die listview ähnelt.
        /// </summary>
        public static string r1858 {
            get {
                return ResourceManager.GetString("r1858", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TreeNode-Verbindungseinzug ähnelt.
        /// </summary>
        public static string r1859 {
            get {
                return ResourceManager.GetString("r1859", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die root ähnelt.
        /// </summary>
        public static string r1860 {
            get {
                return ResourceManager.GetString("r1860", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische Seitenverhältnis ähnelt.
        /// </summary>
        public static string r1861 {
            get {
                return ResourceManager.GetString("r1861", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Statische horizontale und vertikale Einheitsmaßverhältnis verwenden. ähnelt.
        /// </summary>
        public static string r1862 {
            get {
                return ResourceManager.GetString("r1862", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Entspricht selbst horizontale und vertikale Einheitsmaße an die Grenzgröße (rang). ähnelt.
        /// </summary>
        public static string r1863 {
            get {
                return ResourceManager.GetString("r1863", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Konstanten des porosity ähnelt.
        /// </summary>
        public static string r1864 {
            get {
                return ResourceManager.GetString("r1864", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0.25 ähnelt.
        /// </summary>
        public static string r1865 {
            get {
                return ResourceManager.GetString("r1865", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0.01 ähnelt.
        /// </summary>
        public static string r1866 {
            get {
                return ResourceManager.GetString("r1866", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Die minimale Schwerkraft pro Knoten. ähnelt.
        /// </summary>
        public static string r1867 {
            get {
                return ResourceManager.GetString("r1867", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kleinste Groesse ähnelt.
        /// </summary>
        public static string r1868 {
            get {
                return ResourceManager.GetString("r1868", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 25 ähnelt.
        /// </summary>
        public static string r1869 {
            get {
                return ResourceManager.GetString("r1869", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 50 ähnelt.
        /// </summary>
        public static string r1870 {
            get {
                return ResourceManager.GetString("r1870", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 15 ähnelt.
        /// </summary>
        public static string r1871 {
            get {
                return ResourceManager.GetString("r1871", resourceCulture);
            }
        }
        
        public static string r1872 {
            get {
                return ResourceManager.GetString("r1872", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die UmsatzverlustBounds ähnelt.
        /// </summary>
        public static string r1873 {
            get {
                return ResourceManager.GetString("r1873", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pushpin-Konturfärbung ähnelt.
        /// </summary>
        public static string r1874 {
            get {
                return ResourceManager.GetString("r1874", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die -7386235 ähnelt.
        /// </summary>
        public static string r1875 {
            get {
                return ResourceManager.GetString("r1875", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gesamt ähnelt.
        /// </summary>
        public static string r1876 {
            get {
                return ResourceManager.GetString("r1876", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die center ähnelt.
        /// </summary>
        public static string r1877 {
            get {
                return ResourceManager.GetString("r1877", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die end ähnelt.
        /// </summary>
        public static string r1878 {
            get {
                return ResourceManager.GetString("r1878", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die boxextents ähnelt.
        /// </summary>
        public static string r1879 {
            get {
                return ResourceManager.GetString("r1879", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die minx ähnelt.
        /// </summary>
        public static string r1880 {
            get {
                return ResourceManager.GetString("r1880", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die miny ähnelt.
        /// </summary>
        public static string r1881 {
            get {
                return ResourceManager.GetString("r1881", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die maxx ähnelt.
        /// </summary>
        public static string r1882 {
            get {
                return ResourceManager.GetString("r1882", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die maxy ähnelt.
        /// </summary>
        public static string r1883 {
            get {
                return ResourceManager.GetString("r1883", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, werden die Elemente einer anderen Datenspalte oder -gruppe mit dem OLAP-Punkt oder Raster synchronisiert. ähnelt.
        /// </summary>
        public static string r1884 {
            get {
                return ResourceManager.GetString("r1884", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer auf die automatisch abgerufenen ODBC-Importassistenten beziehen, um die Informationen des Objektmodells ähnelt.
        /// </summary>
        public static string r1885 {
            get {
                return ResourceManager.GetString("r1885", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Assistenten die Tabelle mit dem einfachen Text von Texteditor als Tabellenverknüpfung laden ähnelt.
        /// </summary>
        public static string r1886 {
            get {
                return ResourceManager.GetString("r1886", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Ladeassistenten die Tabelle mit dem einfachem Text des Texteditors als Tabellenverknüpfung ähnelt.
        /// </summary>
        public static string r1887 {
            get {
                return ResourceManager.GetString("r1887", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Ladeassistenten die Tabelle mit dem einfachem Text des Texteditors als Tabellenverknüpfung ähnelt.
        /// </summary>
        public static string r1888 {
            get {
                return ResourceManager.GetString("r1888", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Textdiagramms das Rasterdiagramm als Grafik laden ähnelt.
        /// </summary>
        public static string r1889 {
            get {
                return ResourceManager.GetString("r1889", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Grafikdiagramms das Textdiagramm (Raster) als Tabellenverknüpfung laden ähnelt.
        /// </summary>
        public static string r1890 {
            get {
                return ResourceManager.GetString("r1890", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Ladeassistenten die Tabelle mit dem einfachem Text des Texteditors als Tabellenverknüpfung ähnelt.
        /// </summary>
        public static string r1891 {
            get {
                return ResourceManager.GetString("r1891", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Grafikdiagramms das Textdiagramm (Raster) als ähnelt.
        /// </summary>
        public static string r1892 {
            get {
                return ResourceManager.GetString("r1892", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des R Chart das Merkmal als Variable ladenähnelt.
        /// </summary>
        public static string r1893 {
            get {
                return ResourceManager.GetString("r1893", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Textdiagramms die QQSSplice als Tabellenverknüpfung ähnelt.
        /// </summary>
        public static string r1894 {
            get {
                return ResourceManager.GetString("r1894", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des Ladeassistenten die Tabelle mit dem einfachem Text des Texteditors als Tabellenverknüpfung ähnelt.
        /// </summary>
        public static string r1895 {
            get {
                return ResourceManager.GetString("r1895", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei der Auslösung des Ladeassistenten die Tabelle mit dem einfachen Text des Texteditors als Tabellenverknüpfung laden. ähnelt.
        /// </summary>
        public static string r1896 {
            get {
                return ResourceManager.GetString("r1896", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des PP-Diagramms das normalwahrscheinlichkeitsdiagramm ähnelt.
        /// </summary>
        public static string r1897 {
            get {
                return ResourceManager.GetString("r1897", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer bei Auslösung des BL Chart die Grafik mit Split als Tabelle ladenähnelt.
        /// </summary>
        public static string r1898 {
            get {
                return ResourceManager.GetString("r1898", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer auf die Berichtsvorlage aufrufen, um Informationen wie Seiten oder Autor oder Titelliste zu erstellen ähnelt.
        /// </summary>
        public static string r1899 {
            get {
                return ResourceManager.GetString("r1899", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, wird die Mehrachsendiagramm-Ladeschriftart in der Textdatei als Datentabelle verknüpft. ähnelt.
        /// </summary>
        public static string r1900 {
            get {
                return ResourceManager.GetString("r1900", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die r1163 ähnelt.
        /// </summary>
        public static string r1901 {
            get {
                return ResourceManager.GetString("r1901", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die -. ähnelt.
        /// </summary>
        public static string r1902 {
            get {
                return ResourceManager.GetString("r1902", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die r1612 ähnelt.
        /// </summary>
        public static string r1903 {
            get {
                return ResourceManager.GetString("r1903", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die gendate ähnelt.
        /// </summary>
        public static string r1904 {
            get {
                return ResourceManager.GetString("r1904", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die parameter ähnelt.
        /// </summary>
        public static string r1905 {
            get {
                return ResourceManager.GetString("r1905", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die logsexpr ähnelt.
        /// </summary>
        public static string r1906 {
            get {
                return ResourceManager.GetString("r1906", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wurzele ähnelt.
        /// </summary>
        public static string r1907 {
            get {
                return ResourceManager.GetString("r1907", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die -w ähnelt.
        /// </summary>
        public static string r1908 {
            get {
                return ResourceManager.GetString("r1908", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die query ähnelt.
        /// </summary>
        public static string r1909 {
            get {
                return ResourceManager.GetString("r1909", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Position der linken Unterecke der Grafik im Hauptfenster. ähnelt.
        /// </summary>
        public static string r1910 {
            get {
                return ResourceManager.GetString("r1910", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Top des ausgeblendeten Textes im Hauptfenster ähnelt.
        /// </summary>
        public static string r1911 {
            get {
                return ResourceManager.GetString("r1911", resourceCulture);
            }
        }
        
        public static string r1912 {
            get {
                return ResourceManager.GetString("r1912", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die OK ähnelt.
        /// </summary>
        public static string r1913 {
            get {
                return ResourceManager.GetString("r1913", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stornieren ähnelt.
        /// </summary>
        public static string r1914 {
            get {
                return ResourceManager.GetString("r1914", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hilfe ähnelt.
        /// </summary>
        public static string r1915 {
            get {
                return ResourceManager.GetString("r1915", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Auf Standard setzen ähnelt.
        /// </summary>
        public static string r1916 {
            get {
                return ResourceManager.GetString("r1916", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Den linken Rand der Datengitteranzeige im Hauptfenster. ähnelt.
        /// </summary>
        public static string r1917 {
            get {
                return ResourceManager.GetString("r1917", resourceCulture);
            }
        }
        
        public static string r1918 {
            get {
                return ResourceManager.GetString("r1918", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Oberer Rand des ausgeblendeten Textbereichs im Hauptfenster ähnelt.
        /// </summary>
        public static string r1919 {
            get {
                return ResourceManager.GetString("r1919", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Apostrophe (englische Apostroph) im Text können ähnelt.
        /// </summary>
        public static string r1920 {
            get {
                return ResourceManager.GetString("r1920", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die r1118 ähnelt.
        /// </summary>
        public static string r1921 {
            get {
                return ResourceManager.GetString("r1921", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die r1054 ähnelt.
        /// </summary>
        public static string r1922 {
            get {
                return ResourceManager.GetString("r1922", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die -. ähnelt.
        /// </summary>
        public static string r1923 {
            get {
                return ResourceManager.GetString("r1923", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Qlik(®) Sense ähnelt.
        /// </summary>
        public static string r1924 {
            get {
                return ResourceManager.GetString("r1924", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die TreeNode ähnelt.
        /// </summary>
        public static string r1925 {
            get {
                return ResourceManager.GetString("r1925", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welriza.Global.dll ähnelt.
        /// </summary>
        public static string r1926 {
            get {
                return ResourceManager.GetString("r1926", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Teilung des Wahrscheinlichkeitsverhältnisses ähnelt.
        /// </summary>
        public static string r1927 {
            get {
                return ResourceManager.GetString("r1927", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Freiheitsgrad ähnelt.
        /// </summary>
        public static string r1928 {
            get {
                return ResourceManager.GetString("r1928", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die D ähnelt.
        /// </summary>
        public static string r1929 {
            get {
                return ResourceManager.GetString("r1929", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die DOL ähnelt.
        /// </summary>
        public static string r1930 {
            get {
                return ResourceManager.GetString("r1930", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Angleichungs-Allianzierungsbeeinflussungon (biquadratische Kurve, biqugodzillotinisation) ähnelt.
        /// </summary>
        public static string r1931 {
            get {
                return ResourceManager.GetString("r1931", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilungslik-Lielichtwert ähnelt.
        /// </summary>
        public static string r1932 {
            get {
                return ResourceManager.GetString("r1932", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilungswandlung (endloses Experiment) ähnelt.
        /// </summary>
        public static string r1933 {
            get {
                return ResourceManager.GetString("r1933", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PP-Diagrammformulartyp ähnelt.
        /// </summary>
        public static string r1934 {
            get {
                return ResourceManager.GetString("r1934", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilungswandlung (endloses Experiment) ähnelt.
        /// </summary>
        public static string r1935 {
            get {
                return ResourceManager.GetString("r1935", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Halbchancen-Normalverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1936 {
            get {
                return ResourceManager.GetString("r1936", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilung Formularnimmelntypp-Plot ähnelt.
        /// </summary>
        public static string r1937 {
            get {
                return ResourceManager.GetString("r1937", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Angleichungspolemontoinisation ähnelt.
        /// </summary>
        public static string r1938 {
            get {
                return ResourceManager.GetString("r1938", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilung Typzeichnung des Biautensität ähnelt.
        /// </summary>
        public static string r1939 {
            get {
                return ResourceManager.GetString("r1939", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Halbchancen-Normalverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1940 {
            get {
                return ResourceManager.GetString("r1940", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unterschrift des Diagrammformulartyps ähnelt.
        /// </summary>
        public static string r1941 {
            get {
                return ResourceManager.GetString("r1941", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilungstypswitchen Wahrscheinlichkeitsplots des halbrückenden Versuchs ähnelt.
        /// </summary>
        public static string r1942 {
            get {
                return ResourceManager.GetString("r1942", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Equalisation-Allianz-Tribonenton ähnelt.
        /// </summary>
        public static string r1943 {
            get {
                return ResourceManager.GetString("r1943", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Equalisationsblonisation ähnelt.
        /// </summary>
        public static string r1944 {
            get {
                return ResourceManager.GetString("r1944", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Gleichungsvorpolynomialsweder Vorbereitung ähnelt.
        /// </summary>
        public static string r1945 {
            get {
                return ResourceManager.GetString("r1945", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ähnelt das Problem der Dif-Typzeichenuationn.
        /// </summary>
        public static string r1946 {
            get {
                return ResourceManager.GetString("r1946", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Logik der Katastropa ähnelt.
        /// </summary>
        public static string r1947 {
            get {
                return ResourceManager.GetString("r1947", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn Sie den oberen Teil von QVF finden (alle Techniken) ähnelt.
        /// </summary>
        public static string r1948 {
            get {
                return ResourceManager.GetString("r1948", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilung Typolygon-Plotin-Plots ähnelt.
        /// </summary>
        public static string r1949 {
            get {
                return ResourceManager.GetString("r1949", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Halbflüssigkeitsverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1950 {
            get {
                return ResourceManager.GetString("r1950", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilungsart Diagrammplotzeichnung ähnelt.
        /// </summary>
        public static string r1951 {
            get {
                return ResourceManager.GetString("r1951", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Equalisationsallianzpolynomialwert ähnelt.
        /// </summary>
        public static string r1952 {
            get {
                return ResourceManager.GetString("r1952", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilungstype Diagramm Plot des Verlustmechanismus ähnelt.
        /// </summary>
        public static string r1953 {
            get {
                return ResourceManager.GetString("r1953", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Kontrolle des Betriebszeichenwiederstands ähnelt.
        /// </summary>
        public static string r1954 {
            get {
                return ResourceManager.GetString("r1954", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilung und Vorgehensweise des Wahrscheinlichkeitsplots der halben Chance ähnelt.
        /// </summary>
        public static string r1955 {
            get {
                return ResourceManager.GetString("r1955", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verteilungswahrscheinlichkeit Formulartyputionionszeichnung ähnelt.
        /// </summary>
        public static string r1956 {
            get {
                return ResourceManager.GetString("r1956", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Halbrückenverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1957 {
            get {
                return ResourceManager.GetString("r1957", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Diagrammformulartypzeichnungstest ähnelt.
        /// </summary>
        public static string r1958 {
            get {
                return ResourceManager.GetString("r1958", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die L ähnelt.
        /// </summary>
        public static string r1959 {
            get {
                return ResourceManager.GetString("r1959", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die L ähnelt.
        /// </summary>
        public static string r1960 {
            get {
                return ResourceManager.GetString("r1960", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nullsuche nach der Bedingung zu nehmen ähnelt.
        /// </summary>
        public static string r1961 {
            get {
                return ResourceManager.GetString("r1961", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Probabilität der Normalverteilungs-Palateh ähnelt.
        /// </summary>
        public static string r1962 {
            get {
                return ResourceManager.GetString("r1962", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Weibull-Verteilung Garantie-Phil-Implung ähnelt.
        /// </summary>
        public static string r1963 {
            get {
                return ResourceManager.GetString("r1963", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Semikopion-Normalverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1964 {
            get {
                return ResourceManager.GetString("r1964", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilungswahrscheinlichkeitsdiagrammformular diton ähnelt.
        /// </summary>
        public static string r1965 {
            get {
                return ResourceManager.GetString("r1965", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise bei Semi-Großverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1966 {
            get {
                return ResourceManager.GetString("r1966", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verteilungswahrscheinlichkeit Formulartypollinationszeichnung ähnelt.
        /// </summary>
        public static string r1967 {
            get {
                return ResourceManager.GetString("r1967", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilungswahrscheinlichkeitplan des partiellchancetypladenloskann ähnelt.
        /// </summary>
        public static string r1968 {
            get {
                return ResourceManager.GetString("r1968", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilungswart-Typ-Plot des Nulberechtungsbedingungspulsation ähnelt.
        /// </summary>
        public static string r1969 {
            get {
                return ResourceManager.GetString("r1969", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise der Gleichungs-Polynomialisation ähnelt.
        /// </summary>
        public static string r1970 {
            get {
                return ResourceManager.GetString("r1970", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Verteilungsachse normalerweise kann probabilität und Warfall-Verteilung alternativ angewendet werden. ähnelt.
        /// </summary>
        public static string r1971 {
            get {
                return ResourceManager.GetString("r1971", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilungswahrscheinlichkeitspfad des Bedingungsumsatzes ähnelt.
        /// </summary>
        public static string r1972 {
            get {
                return ResourceManager.GetString("r1972", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wahrscheinlichkeitsskala normalerweise wahrscheinliches Werfall wird zeitlich angewendet. ähnelt.
        /// </summary>
        public static string r1973 {
            get {
                return ResourceManager.GetString("r1973", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Normalverteilung und Vorgehensweise der halben probabilitätswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1974 {
            get {
                return ResourceManager.GetString("r1974", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise der halben polynomen Normalverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1975 {
            get {
                return ResourceManager.GetString("r1975", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorbereitender Normalverteilungswahrscheinlichkeitplan des partiellportionsmaßstabs ähnelt.
        /// </summary>
        public static string r1976 {
            get {
                return ResourceManager.GetString("r1976", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Vorgehensweise des Halbeinheitsverteilungswahrscheinlichkeitsplots ähnelt.
        /// </summary>
        public static string r1977 {
            get {
                return ResourceManager.GetString("r1977", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Zürkensonde ähnelt.
        /// </summary>
        public static string r1978 {
            get {
                return ResourceManager.GetString("r1978", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pfadsonde ähnelt.
        /// </summary>
        public static string r1979 {
            get {
                return ResourceManager.GetString("r1979", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Brettsonde ähnelt.
        /// </summary>
        public static string r1980 {
            get {
                return ResourceManager.GetString("r1980", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sonde einer Schnursonde ähnelt.
        /// </summary>
        public static string r1981 {
            get {
                return ResourceManager.GetString("r1981", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Nasonde ähnelt.
        /// </summary>
        public static string r1982 {
            get {
                return ResourceManager.GetString("r1982", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pflanzensonde ähnelt.
        /// </summary>
        public static string r1983 {
            get {
                return ResourceManager.GetString("r1983", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Treibstreifensonde ähnelt.
        /// </summary>
        public static string r1984 {
            get {
                return ResourceManager.GetString("r1984", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die von Typzeichnung porotype.xml Graph ähnelt.
        /// </summary>
        public static string r1985 {
            get {
                return ResourceManager.GetString("r1985", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sondenkerndonde ähnelt.
        /// </summary>
        public static string r1986 {
            get {
                return ResourceManager.GetString("r1986", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die -XML Punktgraphentypzeichnung ähnelt.
        /// </summary>
        public static string r1987 {
            get {
                return ResourceManager.GetString("r1987", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sondenkonsonde ähnelt.
        /// </summary>
        public static string r1988 {
            get {
                return ResourceManager.GetString("r1988", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scharprobe ähnelt.
        /// </summary>
        public static string r1989 {
            get {
                return ResourceManager.GetString("r1989", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Karteanzeige ähnelt.
        /// </summary>
        public static string r1990 {
            get {
                return ResourceManager.GetString("r1990", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pixabelsonde ähnelt.
        /// </summary>
        public static string r1991 {
            get {
                return ResourceManager.GetString("r1991", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pixservengraph ähnelt.
        /// </summary>
        public static string r1992 {
            get {
                return ResourceManager.GetString("r1992", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pixeigenschaftsprobendungszeichnung ähnelt.
        /// </summary>
        public static string r1993 {
            get {
                return ResourceManager.GetString("r1993", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pixabelprobometertypanpassung für eine Maßstab ist. ähnelt.
        /// </summary>
        public static string r1994 {
            get {
                return ResourceManager.GetString("r1994", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die von Typunterschrift des Präqualitäts-Porotypeninformationen. ähnelt.
        /// </summary>
        public static string r1995 {
            get {
                return ResourceManager.GetString("r1995", resourceCulture);
            }
        }
        
        public static string r1996 {
            get {
                return ResourceManager.GetString("r1996", resourceCulture);
            }
        }
        
        public static string r1997 {
            get {
                return ResourceManager.GetString("r1997", resourceCulture);
            }
        }
        
        public static string r1998 {
            get {
                return ResourceManager.GetString("r1998", resourceCulture);
            }
        }
        
        public static string r1999 {
            get {
                return ResourceManager.GetString("r1999", resourceCulture);
            }
        }
        
        public static string r2000 {
            get {
                return ResourceManager.GetString("r2000", resourceCulture);
            }
        }
        
        public static string r2001 {
            get {
                return ResourceManager.GetString("r2001", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Welriza.QvLoc.dll ähnelt.
        /// </summary>
        public static string r2002 {
            get {
                return ResourceManager.GetString("r2002", resourceCulture);
            }
        }
        
        public static string r2003 {
            get {
                return ResourceManager.GetString("r2003", resourceCulture);
            }
        }
        
        public static string r2004 {
            get {
                return ResourceManager.GetString("r2004", resourceCulture);
            }
        }
        
        public static string r2005 {
            get {
                return ResourceManager.GetString("r2005", resourceCulture);
            }
        }
        
        public static string r2006 {
            get {
                return ResourceManager.GetString("r2006", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die x ähnelt.
        /// </summary>
        public static string r2007 {
            get {
                return ResourceManager.GetString("r2007", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die y ähnelt.
        /// </summary>
        public static string r2008 {
            get {
                return ResourceManager.GetString("r2008", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die size ähnelt.
        /// </summary>
        public static string r2009 {
            get {
                return ResourceManager.GetString("r2009", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die istart ähnelt.
        /// </summary>
        public static string r2010 {
            get {
                return ResourceManager.GetString("r2010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dot ähnelt.
        /// </summary>
        public static string r2013 {
            get {
                return ResourceManager.GetString("r2013", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die axisLineTillTarget ähnelt.
        /// </summary>
        public static string r2014 {
            get {
                return ResourceManager.GetString("r2014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die x ähnelt.
        /// </summary>
        public static string r2015 {
            get {
                return ResourceManager.GetString("r2015", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die y ähnelt.
        /// </summary>
        public static string r2016 {
            get {
                return ResourceManager.GetString("r2016", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die z ähnelt.
        /// </summary>
        public static string r2017 {
            get {
                return ResourceManager.GetString("r2017", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die axisMask ähnelt.
        /// </summary>
        public static string r2018 {
            get {
                return ResourceManager.GetString("r2018", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die measure ähnelt.
        /// </summary>
        public static string r2019 {
            get {
                return ResourceManager.GetString("r2019", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 1 ähnelt.
        /// </summary>
        public static string r2020 {
            get {
                return ResourceManager.GetString("r2020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r2021 {
            get {
                return ResourceManager.GetString("r2021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r2022 {
            get {
                return ResourceManager.GetString("r2022", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nodeColor ähnelt.
        /// </summary>
        public static string r2024 {
            get {
                return ResourceManager.GetString("r2024", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NellTest-Typzeichnungnungsfunktion ähnelt.
        /// </summary>
        public static string r2025 {
            get {
                return ResourceManager.GetString("r2025", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die element ähnelt.
        /// </summary>
        public static string r2026 {
            get {
                return ResourceManager.GetString("r2026", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Werte ähnelt.
        /// </summary>
        public static string r2027 {
            get {
                return ResourceManager.GetString("r2027", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die sting ähnelt.
        /// </summary>
        public static string r2028 {
            get {
                return ResourceManager.GetString("r2028", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die CoordType ähnelt.
        /// </summary>
        public static string r2029 {
            get {
                return ResourceManager.GetString("r2029", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Polar ähnelt.
        /// </summary>
        public static string r2030 {
            get {
                return ResourceManager.GetString("r2030", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Frame ähnelt.
        /// </summary>
        public static string r2031 {
            get {
                return ResourceManager.GetString("r2031", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die abszissier ähnelt.
        /// </summary>
        public static string r2032 {
            get {
                return ResourceManager.GetString("r2032", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die nodeColor ähnelt.
        /// </summary>
        public static string r2035 {
            get {
                return ResourceManager.GetString("r2035", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Korrelation ähnelt.
        /// </summary>
        public static string r2038 {
            get {
                return ResourceManager.GetString("r2038", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die corr Z ähnelt.
        /// </summary>
        public static string r2039 {
            get {
                return ResourceManager.GetString("r2039", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die corr ähnelt.
        /// </summary>
        public static string r2040 {
            get {
                return ResourceManager.GetString("r2040", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kutter ähnelt.
        /// </summary>
        public static string r2041 {
            get {
                return ResourceManager.GetString("r2041", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RGB ähnelt.
        /// </summary>
        public static string r2042 {
            get {
                return ResourceManager.GetString("r2042", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r2043 {
            get {
                return ResourceManager.GetString("r2043", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r2044 {
            get {
                return ResourceManager.GetString("r2044", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die 0 ähnelt.
        /// </summary>
        public static string r2045 {
            get {
                return ResourceManager.GetString("r2045", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die corr ähnelt.
        /// </summary>
        public static string r2046 {
            get {
                return ResourceManager.GetString("r2046", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die corr ähnelt.
        /// </summary>
        public static string r2047 {
            get {
                return ResourceManager.GetString("r2047", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die size ähnelt.
        /// </summary>
        public static string r2048 {
            get {
                return ResourceManager.GetString("r2048", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die istart ähnelt.
        /// </summary>
        public static string r2049 {
            get {
                return ResourceManager.GetString("r2049", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die xmin ähnelt.
        /// </summary>
        public static string r2050 {
            get {
                return ResourceManager.GetString("r2050", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die xmax ähnelt.
        /// </summary>
        public static string r2051 {
            get {
                return ResourceManager.GetString("r2051", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ymin ähnelt.
        /// </summary>
        public static string r2052 {
            get {
                return ResourceManager.GetString("r2052", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ymax ähnelt.
        /// </summary>
        public static string r2053 {
            get {
                return ResourceManager.GetString("r2053", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die imcenter ähnelt.
        /// </summary>
        public static string r2054 {
            get {
                return ResourceManager.GetString("r2054", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die axisMask ähnelt.
        /// </summary>
        public static string r2055 {
            get {
                return ResourceManager.GetString("r2055", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die axisLifeTillTarget ähnelt.
        /// </summary>
        public static string r2056 {
            get {
                return ResourceManager.GetString("r2056", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dot ähnelt.
        /// </summary>
        public static string r2057 {
            get {
                return ResourceManager.GetString("r2057", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die kind ähnelt.
        /// </summary>
        public static string r2058 {
            get {
                return ResourceManager.GetString("r2058", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die visibility ähnelt.
        /// </summary>
        public static string r2059 {
            get {
                return ResourceManager.GetString("r2059", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die frame ähnelt.
        /// </summary>
        public static string r2060 {
            get {
                return ResourceManager.GetString("r2060", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tabelle ähnelt.
        /// </summary>
        public static string r2062 {
            get {
                return ResourceManager.GetString("r2062", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ROBE ähnelt.
        /// </summary>
        public static string r2063 {
            get {
                return ResourceManager.GetString("r2063", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GPSS ähnelt.
        /// </summary>
        public static string r2064 {
            get {
                return ResourceManager.GetString("r2064", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die footsheet ähnelt.
        /// </summary>
        public static string r2065 {
            get {
                return ResourceManager.GetString("r2065", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die toblock ähnelt.
        /// </summary>
        public static string r2066 {
            get {
                return ResourceManager.GetString("r2066", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die gridding ähnelt.
        /// </summary>
        public static string r2067 {
            get {
                return ResourceManager.GetString("r2067", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ähnelt x.
        /// </summary>
        public static string r20670 {
            get {
                return ResourceManager.GetString("r20670", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ähnelt hometable.
        /// </summary>
        public static string r20671 {
            get {
                return ResourceManager.GetString("r20671", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die colorMap ähnelt.
        /// </summary>
        public static string r20672 {
            get {
                return ResourceManager.GetString("r20672", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die point ähnelt.
        /// </summary>
        public static string r20673 {
            get {
                return ResourceManager.GetString("r20673", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die frame ähnelt.
        /// </summary>
        public static string r20674 {
            get {
                return ResourceManager.GetString("r20674", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die motionshape ähnelt.
        /// </summary>
        public static string r2068 {
            get {
                return ResourceManager.GetString("r2068", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ähnelt imcenter.
        /// </summary>
        public static string r2069 {
            get {
                return ResourceManager.GetString("r2069", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ähnelt OK ähnelt.
        /// </summary>
        public static string r20693 {
            get {
                return ResourceManager.GetString("r20693", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ähnelt Angebot.
        /// </summary>
        public static string r20694 {
            get {
                return ResourceManager.GetString("r20694", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die WeightedDIM ähnelt.
        /// </summary>
        public static string r2070 {
            get {
                return ResourceManager.GetString("r2070", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die category ähnelt.
        /// </summary>
        public static string r2071 {
            get {
                return ResourceManager.GetString("r2071", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dot ähnelt.
        /// </summary>
        public static string r2072 {
            get {
                return ResourceManager.GetString("r2072", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die dimension ähnelt.
        /// </summary>
        public static string r2073 {
            get {
                return ResourceManager.GetString("r2073", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die selection ähnelt.
        /// </summary>
        public static string r2074 {
            get {
                return ResourceManager.GetString("r2074", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fläche ähnelt.
        /// </summary>
        public static string r2075 {
            get {
                return ResourceManager.GetString("r2075", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, können Sie das Layout.xml Tabellen- oder Normalgrafik als QVD laden ähnelt.
        /// </summary>
        public static string r2077 {
            get {
                return ResourceManager.GetString("r2077", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, können Sie die Tabelle oder den normalen Grafiktext als Layoutdatei laden ähnelt.
        /// </summary>
        public static string r2078 {
            get {
                return ResourceManager.GetString("r2078", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, können Sie das Layout.xml Tabellen- oder Normalgrafiktext als Datei öffnen ähnelt.
        /// </summary>
        public static string r2079 {
            get {
                return ResourceManager.GetString("r2079", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Layout.xml Versammlungsdatei (Spezial) ähnelt.
        /// </summary>
        public static string r2080 {
            get {
                return ResourceManager.GetString("r2080", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann die Dateigruppe regelmäßig als Dateizeichen für den Typ-Lautstärkedatei wie Tribe, Excel oder Text als ähnelt.
        /// </summary>
        public static string r2081 {
            get {
                return ResourceManager.GetString("r2081", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann der Benutzer das gewünschte Flächendiagramm und die normale Textdipeziedaten, die als Datei geladen wurden ähnelt.
        /// </summary>
        public static string r2082 {
            get {
                return ResourceManager.GetString("r2082", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann der Benutzer die Datendateideenxtrahieren, die von einer normalen Dateispalte gekauft werden können. ähnelt.
        /// </summary>
        public static string r2083 {
            get {
                return ResourceManager.GetString("r2083", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, können Sie das von einer normalen Datendiensten als eine gelesene Datei konvertieren. ähnelt.
        /// </summary>
        public static string r2084 {
            get {
                return ResourceManager.GetString("r2084", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann der Benutzer der Datendateienspalten als Sprachdatei öffnen ähnelt.
        /// </summary>
        public static string r2085 {
            get {
                return ResourceManager.GetString("r2085", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann der Benutzer das Gitternetzgewerk im Flächendiagramm und der Textplaneespravl als QVF-Gerät ladenähnelt.
        /// </summary>
        public static string r2086 {
            get {
                return ResourceManager.GetString("r2086", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann der Benutzer das Gitternetzgewerk im Flächendiagramm und der Textplaneespravl als QVD laden ähnelt.
        /// </summary>
        public static string r2087 {
            get {
                return ResourceManager.GetString("r2087", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, kann der Benutzer das Gitternetzgewerk im Flächendiagramm und der Textplaneespravl als QVW laden ähnelt.
        /// </summary>
        public static string r2088 {
            get {
                return ResourceManager.GetString("r2088", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzgewerk als Flächengraph als Textgeschaft als QVF-Dynamic-Typ laden. ähnelt.
        /// </summary>
        public static string r2089 {
            get {
                return ResourceManager.GetString("r2089", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzentwurf als Normalgrafik und als Textdiagrammchara an den QVD als Datendiensten laden. ähnelt.
        /// </summary>
        public static string r2090 {
            get {
                return ResourceManager.GetString("r2090", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzentwurf als flächig geteilte Normalgrafik laden, und der Text ist als Datei in die Datei geteilt. ähnelt.
        /// </summary>
        public static string r2091 {
            get {
                return ResourceManager.GetString("r2091", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzzeuge im Flächendiagramm und den Textstrom als Datei als Datei des Datendiensts laden ähnelt.
        /// </summary>
        public static string r2092 {
            get {
                return ResourceManager.GetString("r2092", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzwerk im Flächendiagramm und der Textbereich des Linguistik als Datendateiggi laden. ähnelt.
        /// </summary>
        public static string r2093 {
            get {
                return ResourceManager.GetString("r2093", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzgewerk im Flächendiagramm und der Textbereich als Datendatei laden. ähnelt.
        /// </summary>
        public static string r2094 {
            get {
                return ResourceManager.GetString("r2094", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzgewerk als Flächengrafik und als Textschrift der Textschrift vl als Datendateibuch laden. ähnelt.
        /// </summary>
        public static string r2095 {
            get {
                return ResourceManager.GetString("r2095", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzwerk im Flächendiagramm und der Textbereich des Linguistikes als flächige Datei laden. ähnelt.
        /// </summary>
        public static string r2096 {
            get {
                return ResourceManager.GetString("r2096", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzentwurf im Flächendiagramm und im Textschaft als Flachschaft laden. ähnelt.
        /// </summary>
        public static string r2097 {
            get {
                return ResourceManager.GetString("r2097", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzbild im Flächengraphen und in der Textbereichspalte als Textdatenellelle laden. ähnelt.
        /// </summary>
        public static string r2098 {
            get {
                return ResourceManager.GetString("r2098", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzentwurf im Flächendiagramm und der Textsymbolboden als Textdatengewicht ähnelt.
        /// </summary>
        public static string r2099 {
            get {
                return ResourceManager.GetString("r2099", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenden Sie die Grafik und die Textgeschäfteigung des Flächengraphen als Symbolleiste und den normalen Textdiagramm-Hintergrund ähnelt.
        /// </summary>
        public static string r2100 {
            get {
                return ResourceManager.GetString("r2100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzzeichnung im Flächendiagramm und dem Textgeschaftszeichen als Datendateibox laden. ähnelt.
        /// </summary>
        public static string r2101 {
            get {
                return ResourceManager.GetString("r2101", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzbild im Flächendiagramm und dem Textüberholungsbildes des Ldatendienste laden. ähnelt.
        /// </summary>
        public static string r2102 {
            get {
                return ResourceManager.GetString("r2102", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzbild im Flächendiagramm und dem Textsymbolzeichnung als Datendateikonking ähnelt.
        /// </summary>
        public static string r2103 {
            get {
                return ResourceManager.GetString("r2103", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzbild mit dem Flächendiagramm und der Textgeschaft als Datei mit der Datei verwenden. ähnelt.
        /// </summary>
        public static string r2104 {
            get {
                return ResourceManager.GetString("r2104", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzwerk als Wochenentgeld oder die normale Grafik in den Datendateitext ähnelt.
        /// </summary>
        public static string r2105 {
            get {
                return ResourceManager.GetString("r2105", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzseil im Flächendiagramm und die normale Textdipeziedaten als ähnelt.
        /// </summary>
        public static string r2106 {
            get {
                return ResourceManager.GetString("r2106", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzausgicht im Flächendiagramm und dem Textsymbolbild laden. ähnelt.
        /// </summary>
        public static string r2107 {
            get {
                return ResourceManager.GetString("r2107", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das Gitternetzentwurf und die normale Grafik oder der Textschaft als Datediktzieland laden. Pro Symbol folgt die Textdatei als Symboleigener ähnelt.
        /// </summary>
        public static string r2108 {
            get {
                return ResourceManager.GetString("r2108", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese kann, kann der Benutzer das Gitternetzkrypt im Flächendiagramm und im Textsymbolbild der Datendateien als Datendateien laden. ähnelt.
        /// </summary>
        public static string r2109 {
            get {
                return ResourceManager.GetString("r2109", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn dies aktiviert ist, können Sie das Dateieigentümeru als Funktionsdatei laden. ähnelt.
        /// </summary>
        public static string r2201 {
            get {
                return ResourceManager.GetString("r2201", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann sie als Zeichen und die Textdatei als Datei zeichnen. ähnelt.
        /// </summary>
        public static string r2202 {
            get {
                return ResourceManager.GetString("r2202", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer der Function eine RGB-Hallo-Datei als Datei ähnelt.
        /// </summary>
        public static string r2203 {
            get {
                return ResourceManager.GetString("r2203", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer Graphen erstellen, dass die Dateispalten als laufende Datei verbunden werden. ähnelt.
        /// </summary>
        public static string r2204 {
            get {
                return ResourceManager.GetString("r2204", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer das gRaphical- und die normalen Grafikabschnittformate ähnelt.
        /// </summary>
        public static string r2205 {
            get {
                return ResourceManager.GetString("r2205", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer immer den Contour als Contour ähnelt.
        /// </summary>
        public static string r2206 {
            get {
                return ResourceManager.GetString("r2206", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Wenn diese Option aktiviert ist, kann der Benutzer die normale Diagrammformat- und die normale Dieselzeichenformenr Gblock als Tabelleneinformation ähnelt.
        /// </summary>
        public static string r2207 {
            get {
                return ResourceManager.GetString("r2207", resourceCulture);
            }
        }
    }
}
