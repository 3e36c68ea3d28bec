namespace QvLoc.Resources {
    public partial class Resources7 {
        
        public static string r0071 {
            get {
                return ResourceManager.GetString("r0071", resourceCulture);
            }
        }
        
        public static string r0072 {
            get {
                return ResourceManager.GetString("r0072", resourceCulture);
            }
        }
        
        public static string r0073 {
            get {
                return ResourceManager.GetString("r0073", resourceCulture);
            }
        }
        
        public static string r0074 {
            get {
                return ResourceManager.GetString("r0074", resourceCulture);
            }
        }
        
        public static string r0075 {
            get {
                return ResourceManager.GetString("r0075", resourceCulture);
            }
        }
        
        public static string r0076 {
            get {
                return ResourceManager.GetString("r0076", resourceCulture);
            }
        }
        
        public static string r0077 {
            get {
                return ResourceManager.GetString("r0077", resourceCulture);
            }
        }
        
        public static string r0078 {
            get {
                return ResourceManager.GetString("r0078", resourceCulture);
            }
        }
        
        public static string r0079 {
            get {
                return ResourceManager.GetString("r0079", resourceCulture);
            }
        }
        
        public static string r0080 {
            get {
                return ResourceManager.GetString("r0080", resourceCulture);
            }
        }
        
        public static string r0081 {
            get {
                return ResourceManager.GetString("r0081", resourceCulture);
            }
        }
        
        public static string r0082 {
            get {
                return ResourceManager.GetString("r0082", resourceCulture);
            }
        }
        
        public static string r0083 {
            get {
                return ResourceManager.GetString("r0083", resourceCulture);
            }
        }
        
        public static string r0084 {
            get {
                return ResourceManager.GetString("r0084", resourceCulture);
            }
        }
        
        public static string r0085 {
            get {
                return ResourceManager.GetString("r0085", resourceCulture);
            }
        }
        
        public static string r0086 {
            get {
                return ResourceManager.GetString("r0086", resourceCulture);
            }
        }
        
        public static string r0087 {
            get {
                return ResourceManager.GetString("r0087", resourceCulture);
            }
        }
        
        public static string r0088 {
            get {
                return ResourceManager.GetString("r0088", resourceCulture);
            }
        }
        
        public static string r0089 {
            get {
                return ResourceManager.GetString("r0089", resourceCulture);
            }
        }
        
        public static string r0090 {
            get {
                return ResourceManager.GetString("r0090", resourceCulture);
            }
        }
        
        public static string r0091 {
            get {
                return ResourceManager.GetString("r0091", resourceCulture);
            }
        }
        
        public static string r0092 {
            get {
                return ResourceManager.GetString("r0092", resourceCulture);
            }
        }
        
        public static string r0093 {
            get {
                return ResourceManager.GetString("r0093", resourceCulture);
            }
        }
        
        public static string r0094 {
            get {
                return ResourceManager.GetString("r0094", resourceCulture);
            }
        }
        
        public static string r0095 {
            get {
                return ResourceManager.GetString("r0095", resourceCulture);
            }
        }
        
        public static string r0096 {
            get {
                return ResourceManager.GetString("r0096", resourceCulture);
            }
        }
        
        public static string r0097 {
            get {
                return ResourceManager.GetString("r0097", resourceCulture);
            }
        }
        
        public static string r0098 {
            get {
                return ResourceManager.GetString("r0098", resourceCulture);
            }
        }
        
        public static string r0099 {
            get {
                return ResourceManager.GetString("r0099", resourceCulture);
            }
        }
        
        public static string r0100 {
            get {
                return ResourceManager.GetString("r0100", resourceCulture);
            }
        }
        
        public static string r0101 {
            get {
                return ResourceManager.GetString("r0101", resourceCulture);
            }
        }
        
        public static string r0102 {
            get {
                return ResourceManager.GetString("r0102", resourceCulture);
            }
        }
        
        public static string r0103 {
            get {
                return ResourceManager.GetString("r0103", resourceCulture);
            }
        }
        
        public static string r0104 {
            get {
                return ResourceManager.GetString("r0104", resourceCulture);
            }
        }
        
        public static string r0105 {
            get {
                return ResourceManager.GetString("r0105", resourceCulture);
            }
        }
        
        public static string r0106 {
            get {
                return ResourceManager.GetString("r0106", resourceCulture);
            }
        }
        
        public static string r0107 {
            get {
                return ResourceManager.GetString("r0107", resourceCulture);
            }
        }
        
        public static string r0108 {
            get {
                return ResourceManager.GetString("r0108", resourceCulture);
            }
        }
        
        public static string r0109 {
            get {
                return ResourceManager.GetString("r0109", resourceCulture);
            }
        }
        
        public static string r0110 {
            get {
                return ResourceManager.GetString("r0110", resourceCulture);
            }
        }
        
        public static string r0111 {
            get {
                return ResourceManager.GetString("r0111", resourceCulture);
            }
        }
        
        public static string r0112 {
            get {
                return ResourceManager.GetString("r0112", resourceCulture);
            }
        }
        
        public static string r0113 {
            get {
                return ResourceManager.GetString("r0113", resourceCulture);
            }
        }
        
        public static string r0114 {
            get {
                return ResourceManager.GetString("r0114", resourceCulture);
            }
        }
        
        public static string r0115 {
            get {
                return ResourceManager.GetString("r0115", resourceCulture);
            }
        }
        
        public static string r0116 {
            get {
                return ResourceManager.GetString("r0116", resourceCulture);
            }
        }
        
        public static string r0117 {
            get {
                return ResourceManager.GetString("r0117", resourceCulture);
            }
        }
        
        public static string r0118 {
            get {
                return ResourceManager.GetString("r0118", resourceCulture);
            }
        }
        
        public static string r0119 {
            get {
                return ResourceManager.GetString("r0119", resourceCulture);
            }
        }
        
        public static string r0120 {
            get {
                return ResourceManager.GetString("r0120", resourceCulture);
            }
        }
        
        public static string r0121 {
            get {
                return ResourceManager.GetString("r0121", resourceCulture);
            }
        }
        
        public static string r0122 {
            get {
                return ResourceManager.GetString("r0122", resourceCulture);
            }
        }
        
        public static string r0123 {
            get {
                return ResourceManager.GetString("r0123", resourceCulture);
            }
        }
        
        public static string r0124 {
            get {
                return ResourceManager.GetString("r0124", resourceCulture);
            }
        }
        
        public static string r0125 {
            get {
                return ResourceManager.GetString("r0125", resourceCulture);
            }
        }
        
        public static string r0126 {
            get {
                return ResourceManager.GetString("r0126", resourceCulture);
            }
        }
        
        public static string r0127 {
            get {
                return ResourceManager.GetString("r0127", resourceCulture);
            }
        }
        
        public static string r0128 {
            get {
                return ResourceManager.GetString("r0128", resourceCulture);
            }
        }
        
        public static string r0129 {
            get {
                return ResourceManager.GetString("r0129", resourceCulture);
            }
        }
        
        public static string r0130 {
            get {
                return ResourceManager.GetString("r0130", resourceCulture);
            }
        }
        
        public static string r0131 {
            get {
                return ResourceManager.GetString("r0131", resourceCulture);
            }
        }
        
        public static string r0132 {
            get {
                return ResourceManager.GetString("r0132", resourceCulture);
            }
        }
        
        public static string r0133 {
            get {
                return ResourceManager.GetString("r0133", resourceCulture);
            }
        }
        
        public static string r0134 {
            get {
                return ResourceManager.GetString("r0134", resourceCulture);
            }
        }
        
        public static string r0135 {
            get {
                return ResourceManager.GetString("r0135", resourceCulture);
            }
        }
        
        public static string r0136 {
            get {
                return ResourceManager.GetString("r0136", resourceCulture);
            }
        }
        
        public static string r0137 {
            get {
                return ResourceManager.GetString("r0137", resourceCulture);
            }
        }
        
        public static string r0138 {
            get {
                return ResourceManager.GetString("r0138", resourceCulture);
            }
        }
        
        public static string r0139 {
            get {
                return ResourceManager.GetString("r0139", resourceCulture);
            }
        }
        
        public static string r0140 {
            get {
                return ResourceManager.GetString("r0140", resourceCulture);
            }
        }
        
        public static string r0141 {
            get {
                return ResourceManager.GetString("r0141", resourceCulture);
            }
        }
        
        public static string r0142 {
            get {
                return ResourceManager.GetString("r0142", resourceCulture);
            }
        }
        
        public static string r0143 {
            get {
                return ResourceManager.GetString("r0143", resourceCulture);
            }
        }
        
        public static string r0144 {
            get {
                return ResourceManager.GetString("r0144", resourceCulture);
            }
        }
        
        public static string r0145 {
            get {
                return ResourceManager.GetString("r0145", resourceCulture);
            }
        }
        
        public static string r0146 {
            get {
                return ResourceManager.GetString("r0146", resourceCulture);
            }
        }
        
        public static string r0147 {
            get {
                return ResourceManager.GetString("r0147", resourceCulture);
            }
        }
        
        public static string r0148 {
            get {
                return ResourceManager.GetString("r0148", resourceCulture);
            }
        }
        
        public static string r0149 {
            get {
                return ResourceManager.GetString("r0149", resourceCulture);
            }
        }
        
        public static string r0150 {
            get {
                return ResourceManager.GetString("r0150", resourceCulture);
            }
        }
        
        public static string r0151 {
            get {
                return ResourceManager.GetString("r0151", resourceCulture);
            }
        }
        
        public static string r0152 {
            get {
                return ResourceManager.GetString("r0152", resourceCulture);
            }
        }
        
        public static string r0153 {
            get {
                return ResourceManager.GetString("r0153", resourceCulture);
            }
        }
        
        public static string r0154 {
            get {
                return ResourceManager.GetString("r0154", resourceCulture);
            }
        }
        
        public static string r0155 {
            get {
                return ResourceManager.GetString("r0155", resourceCulture);
            }
        }
        
        public static string r0156 {
            get {
                return ResourceManager.GetString("r0156", resourceCulture);
            }
        }
        
        public static string r0157 {
            get {
                return ResourceManager.GetString("r0157", resourceCulture);
            }
        }
        
        public static string r0158 {
            get {
                return ResourceManager.GetString("r0158", resourceCulture);
            }
        }
        
        public static string r0159 {
            get {
                return ResourceManager.GetString("r0159", resourceCulture);
            }
        }
        
        public static string r0160 {
            get {
                return ResourceManager.GetString("r0160", resourceCulture);
            }
        }
        
        public static string r0161 {
            get {
                return ResourceManager.GetString("r0161", resourceCulture);
            }
        }
        
        public static string r0162 {
            get {
                return ResourceManager.GetString("r0162", resourceCulture);
            }
        }
        
        public static string r0163 {
            get {
                return ResourceManager.GetString("r0163", resourceCulture);
            }
        }
        
        public static string r0164 {
            get {
                return ResourceManager.GetString("r0164", resourceCulture);
            }
        }
        
        public static string r0165 {
            get {
                return ResourceManager.GetString("r0165", resourceCulture);
            }
        }
        
        public static string r0166 {
            get {
                return ResourceManager.GetString("r0166", resourceCulture);
            }
        }
        
        public static string r0167 {
            get {
                return ResourceManager.GetString("r0167", resourceCulture);
            }
        }
        
        public static string r0168 {
            get {
                return ResourceManager.GetString("r0168", resourceCulture);
            }
        }
        
        public static string r0169 {
            get {
                return ResourceManager.GetString("r0169", resourceCulture);
            }
        }
        
        public static string r0170 {
            get {
                return ResourceManager.GetString("r0170", resourceCulture);
            }
        }
        
        public static string r0171 {
            get {
                return ResourceManager.GetString("r0171", resourceCulture);
            }
        }
        
        public static string r0172 {
            get {
                return ResourceManager.GetString("r0172", resourceCulture);
            }
        }
        
        public static string r0173 {
            get {
                return ResourceManager.GetString("r0173", resourceCulture);
            }
        }
        
        public static string r0174 {
            get {
                return ResourceManager.GetString("r0174", resourceCulture);
            }
        }
        
        public static string r0175 {
            get {
                return ResourceManager.GetString("r0175", resourceCulture);
            }
        }
        
        public static string r0176 {
            get {
                return ResourceManager.GetString("r0176", resourceCulture);
            }
        }
        
        public static string r0177 {
            get {
                return ResourceManager.GetString("r0177", resourceCulture);
            }
        }
        
        public static string r0178 {
            get {
                return ResourceManager.GetString("r0178", resourceCulture);
            }
        }
        
        public static string r0179 {
            get {
                return ResourceManager.GetString("r0179", resourceCulture);
            }
        }
        
        public static string r0180 {
            get {
                return ResourceManager.GetString("r0180", resourceCulture);
            }
        }
        
        public static string r0181 {
            get {
                return ResourceManager.GetString("r0181", resourceCulture);
            }
        }
        
        public static string r0182 {
            get {
                return ResourceManager.GetString("r0182", resourceCulture);
            }
        }
        
        public static string r0183 {
            get {
                return ResourceManager.GetString("r0183", resourceCulture);
            }
        }
        
        public static string r0184 {
            get {
                return ResourceManager.GetString("r0184", resourceCulture);
            }
        }
        
        public static string r0185 {
            get {
                return ResourceManager.GetString("r0185", resourceCulture);
            }
        }
        
        public static string r0186 {
            get {
                return ResourceManager.GetString("r0186", resourceCulture);
            }
        }
        
        public static string r0187 {
            get {
                return ResourceManager.GetString("r0187", resourceCulture);
            }
        }
        
        public static string r0188 {
            get {
                return ResourceManager.GetString("r0188", resourceCulture);
            }
        }
        
        public static string r0189 {
            get {
                return ResourceManager.GetString("r0189", resourceCulture);
            }
        }
        
        public static string r0190 {
            get {
                return ResourceManager.GetString("r0190", resourceCulture);
            }
        }
        
        public static string r0191 {
            get {
                return ResourceManager.GetString("r0191", resourceCulture);
            }
        }
        
        public static string r0192 {
            get {
                return ResourceManager.GetString("r0192", resourceCulture);
            }
        }
        
        public static string r0193 {
            get {
                return ResourceManager.GetString("r0193", resourceCulture);
            }
        }
        
        public static string r0194 {
            get {
                return ResourceManager.GetString("r0194", resourceCulture);
            }
        }
        
        public static string r0195 {
            get {
                return ResourceManager.GetString("r0195", resourceCulture);
            }
        }
        
        public static string r0196 {
            get {
                return ResourceManager.GetString("r0196", resourceCulture);
            }
        }
        
        public static string r0197 {
            get {
                return ResourceManager.GetString("r0197", resourceCulture);
            }
        }
        
        public static string r0198 {
            get {
                return ResourceManager.GetString("r0198", resourceCulture);
            }
        }
        
        public static string r0199 {
            get {
                return ResourceManager.GetString("r0199", resourceCulture);
            }
        }
        
        public static string r0200 {
            get {
                return ResourceManager.GetString("r0200", resourceCulture);
            }
        }
        
        public static string r0201 {
            get {
                return ResourceManager.GetString("r0201", resourceCulture);
            }
        }
        
        public static string r0202 {
            get {
                return ResourceManager.GetString("r0202", resourceCulture);
            }
        }
        
        public static string r0203 {
            get {
                return ResourceManager.GetString("r0203", resourceCulture);
            }
        }
        
        public static string r0204 {
            get {
                return ResourceManager.GetString("r0204", resourceCulture);
            }
        }
        
        public static string r0205 {
            get {
                return ResourceManager.GetString("r0205", resourceCulture);
            }
        }
        
        public static string r0206 {
            get {
                return ResourceManager.GetString("r0206", resourceCulture);
            }
        }
        
        public static string r0207 {
            get {
                return ResourceManager.GetString("r0207", resourceCulture);
            }
        }
        
        public static string r0208 {
            get {
                return ResourceManager.GetString("r0208", resourceCulture);
            }
        }
        
        public static string r0209 {
            get {
                return ResourceManager.GetString("r0209", resourceCulture);
            }
        }
        
        public static string r0210 {
            get {
                return ResourceManager.GetString("r0210", resourceCulture);
            }
        }
        
        public static string r0211 {
            get {
                return ResourceManager.GetString("r0211", resourceCulture);
            }
        }
        
        public static string r0212 {
            get {
                return ResourceManager.GetString("r0212", resourceCulture);
            }
        }
        
        public static string r0213 {
            get {
                return ResourceManager.GetString("r0213", resourceCulture);
            }
        }
        
        public static string r0214 {
            get {
                return ResourceManager.GetString("r0214", resourceCulture);
            }
        }
        
        public static string r0215 {
            get {
                return ResourceManager.GetString("r0215", resourceCulture);
            }
        }
        
        public static string r0216 {
            get {
                return ResourceManager.GetString("r0216", resourceCulture);
            }
        }
        
        public static string r0217 {
            get {
                return ResourceManager.GetString("r0217", resourceCulture);
            }
        }
        
        public static string r0218 {
            get {
                return ResourceManager.GetString("r0218", resourceCulture);
            }
        }
        
        public static string r0219 {
            get {
                return ResourceManager.GetString("r0219", resourceCulture);
            }
        }
        
        public static string r0220 {
            get {
                return ResourceManager.GetString("r0220", resourceCulture);
            }
        }
        
        public static string r0221 {
            get {
                return ResourceManager.GetString("r0221", resourceCulture);
            }
        }
        
        public static string r0222 {
            get {
                return ResourceManager.GetString("r0222", resourceCulture);
            }
        }
        
        public static string r0223 {
            get {
                return ResourceManager.GetString("r0223", resourceCulture);
            }
        }
        
        public static string r0224 {
            get {
                return ResourceManager.GetString("r0224", resourceCulture);
            }
        }
        
        public static string r0225 {
            get {
                return ResourceManager.GetString("r0225", resourceCulture);
            }
        }
        
        public static string r0226 {
            get {
                return ResourceManager.GetString("r0226", resourceCulture);
            }
        }
        
        public static string r0227 {
            get {
                return ResourceManager.GetString("r0227", resourceCulture);
            }
        }
        
        public static string r0228 {
            get {
                return ResourceManager.GetString("r0228", resourceCulture);
            }
        }
        
        public static string r0229 {
            get {
                return ResourceManager.GetString("r0229", resourceCulture);
            }
        }
        
        public static string r0230 {
            get {
                return ResourceManager.GetString("r0230", resourceCulture);
            }
        }
        
        public static string r0231 {
            get {
                return ResourceManager.GetString("r0231", resourceCulture);
            }
        }
        
        public static string r0232 {
            get {
                return ResourceManager.GetString("r0232", resourceCulture);
            }
        }
        
        public static string r0233 {
            get {
                return ResourceManager.GetString("r0233", resourceCulture);
            }
        }
        
        public static string r0234 {
            get {
                return ResourceManager.GetString("r0234", resourceCulture);
            }
        }
        
        public static string r0235 {
            get {
                return ResourceManager.GetString("r0235", resourceCulture);
            }
        }
        
        public static string r0236 {
            get {
                return ResourceManager.GetString("r0236", resourceCulture);
            }
        }
        
        public static string r0237 {
            get {
                return ResourceManager.GetString("r0237", resourceCulture);
            }
        }
        
        public static string r0238 {
            get {
                return ResourceManager.GetString("r0238", resourceCulture);
            }
        }
        
        public static string r0239 {
            get {
                return ResourceManager.GetString("r0239", resourceCulture);
            }
        }
        
        public static string r0240 {
            get {
                return ResourceManager.GetString("r0240", resourceCulture);
            }
        }
        
        public static string r0241 {
            get {
                return ResourceManager.GetString("r0241", resourceCulture);
            }
        }
        
        public static string r0242 {
            get {
                return ResourceManager.GetString("r0242", resourceCulture);
            }
        }
        
        public static string r0243 {
            get {
                return ResourceManager.GetString("r0243", resourceCulture);
            }
        }
        
        public static string r0244 {
            get {
                return ResourceManager.GetString("r0244", resourceCulture);
            }
        }
        
        public static string r0245 {
            get {
                return ResourceManager.GetString("r0245", resourceCulture);
            }
        }
        
        public static string r0246 {
            get {
                return ResourceManager.GetString("r0246", resourceCulture);
            }
        }
        
        public static string r0247 {
            get {
                return ResourceManager.GetString("r0247", resourceCulture);
            }
        }
        
        public static string r0248 {
            get {
                return ResourceManager.GetString("r0248", resourceCulture);
            }
        }
        
        public static string r0249 {
            get {
                return ResourceManager.GetString("r0249", resourceCulture);
            }
        }
        
        public static string r0250 {
            get {
                return ResourceManager.GetString("r0250", resourceCulture);
            }
        }
        
        public static string r0251 {
            get {
                return ResourceManager.GetString("r0251", resourceCulture);
            }
        }
        
        public static string r0252 {
            get {
                return ResourceManager.GetString("r0252", resourceCulture);
            }
        }
        
        public static string r0253 {
            get {
                return ResourceManager.GetString("r0253", resourceCulture);
            }
        }
        
        public static string r0254 {
            get {
                return ResourceManager.GetString("r0254", resourceCulture);
            }
        }
        
        public static string r0255 {
            get {
                return ResourceManager.GetString("r0255", resourceCulture);
            }
        }
        
        public static string r0256 {
            get {
                return ResourceManager.GetString("r0256", resourceCulture);
            }
        }
        
        public static string r0257 {
            get {
                return ResourceManager.GetString("r0257", resourceCulture);
            }
        }
        
        public static string r0258 {
            get {
                return ResourceManager.GetString("r0258", resourceCulture);
            }
        }
        
        public static string r0259 {
            get {
                return ResourceManager.GetString("r0259", resourceCulture);
            }
        }
        
        public static string r0260 {
            get {
                return ResourceManager.GetString("r0260", resourceCulture);
            }
        }
        
        public static string r0261 {
            get {
                return ResourceManager.GetString("r0261", resourceCulture);
            }
        }
        
        public static string r0262 {
            get {
                return ResourceManager.GetString("r0262", resourceCulture);
            }
        }
        
        public static string r0263 {
            get {
                return ResourceManager.GetString("r0263", resourceCulture);
            }
        }
        
        public static string r0264 {
            get {
                return ResourceManager.GetString("r0264", resourceCulture);
            }
        }
        
        public static string r0265 {
            get {
                return ResourceManager.GetString("r0265", resourceCulture);
            }
        }
        
        public static string r0266 {
            get {
                return ResourceManager.GetString("r0266", resourceCulture);
            }
        }
        
        public static string r0267 {
            get {
                return ResourceManager.GetString("r0267", resourceCulture);
            }
        }
        
        public static string r0268 {
            get {
                return ResourceManager.GetString("r0268", resourceCulture);
            }
        }
        
        public static string r0269 {
            get {
                return ResourceManager.GetString("r0269", resourceCulture);
            }
        }
        
        public static string r0270 {
            get {
                return ResourceManager.GetString("r0270", resourceCulture);
            }
        }
        
        public static string r0271 {
            get {
                return ResourceManager.GetString("r0271", resourceCulture);
            }
        }
        
        public static string r0272 {
            get {
                return ResourceManager.GetString("r0272", resourceCulture);
            }
        }
        
        public static string r0273 {
            get {
                return ResourceManager.GetString("r0273", resourceCulture);
            }
        }
        
        public static string r0274 {
            get {
                return ResourceManager.GetString("r0274", resourceCulture);
            }
        }
        
        public static string r0275 {
            get {
                return ResourceManager.GetString("r0275", resourceCulture);
            }
        }
        
        public static string r0276 {
            get {
                return ResourceManager.GetString("r0276", resourceCulture);
            }
        }
        
        public static string r0277 {
            get {
                return ResourceManager.GetString("r0277", resourceCulture);
            }
        }
        
        public static string r0278 {
            get {
                return ResourceManager.GetString("r0278", resourceCulture);
            }
        }
        
        public static string r0279 {
            get {
                return ResourceManager.GetString("r0279", resourceCulture);
            }
        }
        
        public static string r0280 {
            get {
                return ResourceManager.GetString("r0280", resourceCulture);
            }
        }
        
        public static string r0281 {
            get {
                return ResourceManager.GetString("r0281", resourceCulture);
            }
        }
        
        public static string r0282 {
            get {
                return ResourceManager.GetString("r0282", resourceCulture);
            }
        }
        
        public static string r0283 {
            get {
                return ResourceManager.GetString("r0283", resourceCulture);
            }
        }
        
        public static string r0284 {
            get {
                return ResourceManager.GetString("r0284", resourceCulture);
            }
        }
        
        public static string r0285 {
            get {
                return ResourceManager.GetString("r0285", resourceCulture);
            }
        }
        
        public static string r0286 {
            get {
                return ResourceManager.GetString("r0286", resourceCulture);
            }
        }
        
        public static string r0287 {
            get {
                return ResourceManager.GetString("r0287", resourceCulture);
            }
        }
        
        public static string r0288 {
            get {
                return ResourceManager.GetString("r0288", resourceCulture);
            }
        }
        
        public static string r0289 {
            get {
                return ResourceManager.GetString("r0289", resourceCulture);
            }
        }
        
        public static string r0290 {
            get {
                return ResourceManager.GetString("r0290", resourceCulture);
            }
        }
        
        public static string r0291 {
            get {
                return ResourceManager.GetString("r0291", resourceCulture);
            }
        }
        
        public static string r0292 {
            get {
                return ResourceManager.GetString("r0292", resourceCulture);
            }
        }
        
        public static string r0293 {
            get {
                return ResourceManager.GetString("r0293", resourceCulture);
            }
        }
        
        public static string r0294 {
            get {
                return ResourceManager.GetString("r0294", resourceCulture);
            }
        }
        
        public static string r0295 {
            get {
                return ResourceManager.GetString("r0295", resourceCulture);
            }
        }
        
        public static string r0296 {
            get {
                return ResourceManager.GetString("r0296", resourceCulture);
            }
        }
        
        public static string r0297 {
            get {
                return ResourceManager.GetString("r0297", resourceCulture);
            }
        }
        
        public static string r0298 {
            get {
                return ResourceManager.GetString("r0298", resourceCulture);
            }
        }
        
        public static string r0299 {
            get {
                return ResourceManager.GetString("r0299", resourceCulture);
            }
        }
        
        public static string r0300 {
            get {
                return ResourceManager.GetString("r0300", resourceCulture);
            }
        }
        
        public static string r0301 {
            get {
                return ResourceManager.GetString("r0301", resourceCulture);
            }
        }
        
        public static string r0302 {
            get {
                return ResourceManager.GetString("r0302", resourceCulture);
            }
        }
        
        public static string r0303 {
            get {
                return ResourceManager.GetString("r0303", resourceCulture);
            }
        }
        
        public static string r0304 {
            get {
                return ResourceManager.GetString("r0304", resourceCulture);
            }
        }
        
        public static string r0305 {
            get {
                return ResourceManager.GetString("r0305", resourceCulture);
            }
        }
        
        public static string r0306 {
            get {
                return ResourceManager.GetString("r0306", resourceCulture);
            }
        }
        
        public static string r0307 {
            get {
                return ResourceManager.GetString("r0307", resourceCulture);
            }
        }
        
        public static string r0308 {
            get {
                return ResourceManager.GetString("r0308", resourceCulture);
            }
        }
        
        public static string r0309 {
            get {
                return ResourceManager.GetString("r0309", resourceCulture);
            }
        }
        
        public static string r0310 {
            get {
                return ResourceManager.GetString("r0310", resourceCulture);
            }
        }
        
        public static string r0311 {
            get {
                return ResourceManager.GetString("r0311", resourceCulture);
            }
        }
        
        public static string r0312 {
            get {
                return ResourceManager.GetString("r0312", resourceCulture);
            }
        }
        
        public static string r0313 {
            get {
                return ResourceManager.GetString("r0313", resourceCulture);
            }
        }
        
        public static string r0314 {
            get {
                return ResourceManager.GetString("r0314", resourceCulture);
            }
        }
        
        public static string r0315 {
            get {
                return ResourceManager.GetString("r0315", resourceCulture);
            }
        }
        
        public static string r0316 {
            get {
                return ResourceManager.GetString("r0316", resourceCulture);
            }
        }
        
        public static string r0317 {
            get {
                return ResourceManager.GetString("r0317", resourceCulture);
            }
        }
        
        public static string r0318 {
            get {
                return ResourceManager.GetString("r0318", resourceCulture);
            }
        }
        
        public static string r0319 {
            get {
                return ResourceManager.GetString("r0319", resourceCulture);
            }
        }
        
        public static string r0320 {
            get {
                return ResourceManager.GetString("r0320", resourceCulture);
            }
        }
        
        public static string r0321 {
            get {
                return ResourceManager.GetString("r0321", resourceCulture);
            }
        }
        
        public static string r0322 {
            get {
                return ResourceManager.GetString("r0322", resourceCulture);
            }
        }
        
        public static string r0323 {
            get {
                return ResourceManager.GetString("r0323", resourceCulture);
            }
        }
        
        public static string r0324 {
            get {
                return ResourceManager.GetString("r0324", resourceCulture);
            }
        }
        
        public static string r0325 {
            get {
                return ResourceManager.GetString("r0325", resourceCulture);
            }
        }
        
        public static string r0326 {
            get {
                return ResourceManager.GetString("r0326", resourceCulture);
            }
        }
        
        public static string r0327 {
            get {
                return ResourceManager.GetString("r0327", resourceCulture);
            }
        }
        
        public static string r0328 {
            get {
                return ResourceManager.GetString("r0328", resourceCulture);
            }
        }
        
        public static string r0329 {
            get {
                return ResourceManager.GetString("r0329", resourceCulture);
            }
        }
        
        public static string r0330 {
            get {
                return ResourceManager.GetString("r0330", resourceCulture);
            }
        }
        
        public static string r0331 {
            get {
                return ResourceManager.GetString("r0331", resourceCulture);
            }
        }
        
        public static string r0332 {
            get {
                return ResourceManager.GetString("r0332", resourceCulture);
            }
        }
        
        public static string r0333 {
            get {
                return ResourceManager.GetString("r0333", resourceCulture);
            }
        }
        
        public static string r0334 {
            get {
                return ResourceManager.GetString("r0334", resourceCulture);
            }
        }
        
        public static string r0335 {
            get {
                return ResourceManager.GetString("r0335", resourceCulture);
            }
        }
        
        public static string r0336 {
            get {
                return ResourceManager.GetString("r0336", resourceCulture);
            }
        }
        
        public static string r0337 {
            get {
                return ResourceManager.GetString("r0337", resourceCulture);
            }
        }
        
        public static string r0338 {
            get {
                return ResourceManager.GetString("r0338", resourceCulture);
            }
        }
        
        public static string r0339 {
            get {
                return ResourceManager.GetString("r0339", resourceCulture);
            }
        }
        
        public static string r0340 {
            get {
                return ResourceManager.GetString("r0340", resourceCulture);
            }
        }
        
        public static string r0341 {
            get {
                return ResourceManager.GetString("r0341", resourceCulture);
            }
        }
        
        public static string r0342 {
            get {
                return ResourceManager.GetString("r0342", resourceCulture);
            }
        }
        
        public static string r0343 {
            get {
                return ResourceManager.GetString("r0343", resourceCulture);
            }
        }
        
        public static string r0344 {
            get {
                return ResourceManager.GetString("r0344", resourceCulture);
            }
        }
        
        public static string r0345 {
            get {
                return ResourceManager.GetString("r0345", resourceCulture);
            }
        }
        
        public static string r0346 {
            get {
                return ResourceManager.GetString("r0346", resourceCulture);
            }
        }
        
        public static string r0347 {
            get {
                return ResourceManager.GetString("r0347", resourceCulture);
            }
        }
        
        public static string r0348 {
            get {
                return ResourceManager.GetString("r0348", resourceCulture);
            }
        }
        
        public static string r0349 {
            get {
                return ResourceManager.GetString("r0349", resourceCulture);
            }
        }
        
        public static string r0350 {
            get {
                return ResourceManager.GetString("r0350", resourceCulture);
            }
        }
        
        public static string r0351 {
            get {
                return ResourceManager.GetString("r0351", resourceCulture);
            }
        }
        
        public static string r0352 {
            get {
                return ResourceManager.GetString("r0352", resourceCulture);
            }
        }
        
        public static string r0353 {
            get {
                return ResourceManager.GetString("r0353", resourceCulture);
            }
        }
        
        public static string r0354 {
            get {
                return ResourceManager.GetString("r0354", resourceCulture);
            }
        }
        
        public static string r0355 {
            get {
                return ResourceManager.GetString("r0355", resourceCulture);
            }
        }
        
        public static string r0356 {
            get {
                return ResourceManager.GetString("r0356", resourceCulture);
            }
        }
        
        public static string r0357 {
            get {
                return ResourceManager.GetString("r0357", resourceCulture);
            }
        }
        
        public static string r0358 {
            get {
                return ResourceManager.GetString("r0358", resourceCulture);
            }
        }
        
        public static string r0359 {
            get {
                return ResourceManager.GetString("r0359", resourceCulture);
            }
        }
        
        public static string r0360 {
            get {
                return ResourceManager.GetString("r0360", resourceCulture);
            }
        }
        
        public static string r0361 {
            get {
                return ResourceManager.GetString("r0361", resourceCulture);
            }
        }
        
        public static string r0362 {
            get {
                return ResourceManager.GetString("r0362", resourceCulture);
            }
        }
    }
}
