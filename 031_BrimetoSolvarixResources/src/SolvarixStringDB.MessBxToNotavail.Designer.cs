namespace Brimeto.Solvarix.Resources
{
    /// <summary>
    ///  A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class SolvarixStringDB
    {

        public static string _messBx140
        {
            get
            {
                return ResourceManager.GetString("_messBx140", Culture);
            }
        }

        public static string _messBx141
        {
            get
            {
                return ResourceManager.GetString("_messBx141", Culture);
            }
        }

        public static string _messBx142
        {
            get
            {
                return ResourceManager.GetString("_messBx142", Culture);
            }
        }

        public static string _messBx143
        {
            get
            {
                return ResourceManager.GetString("_messBx143", Culture);
            }
        }

        public static string _messBx144
        {
            get
            {
                return ResourceManager.GetString("_messBx144", Culture);
            }
        }

        public static string _messBx145
        {
            get
            {
                return ResourceManager.GetString("_messBx145", Culture);
            }
        }

        public static string _messBx170
        {
            get
            {
                return ResourceManager.GetString("_messBx170", Culture);
            }
        }

        public static string _messBx184
        {
            get
            {
                return ResourceManager.GetString("_messBx184", Culture);
            }
        }

        public static string _messBx185
        {
            get
            {
                return ResourceManager.GetString("_messBx185", Culture);
            }
        }

        public static string _messBx186
        {
            get
            {
                return ResourceManager.GetString("_messBx186", Culture);
            }
        }

        public static string _messBx187
        {
            get
            {
                return ResourceManager.GetString("_messBx187", Culture);
            }
        }

        public static string _messBx188
        {
            get
            {
                return ResourceManager.GetString("_messBx188", Culture);
            }
        }

        public static string _messBx189
        {
            get
            {
                return ResourceManager.GetString("_messBx189", Culture);
            }
        }

        public static string _messBx190
        {
            get
            {
                return ResourceManager.GetString("_messBx190", Culture);
            }
        }

        public static string _messBx191
        {
            get
            {
                return ResourceManager.GetString("_messBx191", Culture);
            }
        }

        public static string _messBx192
        {
            get
            {
                return ResourceManager.GetString("_messBx192", Culture);
            }
        }

        public static string _messBx193
        {
            get
            {
                return ResourceManager.GetString("_messBx193", Culture);
            }
        }

        public static string _messBx194
        {
            get
            {
                return ResourceManager.GetString("_messBx194", Culture);
            }
        }

        public static string _messBx195
        {
            get
            {
                return ResourceManager.GetString("_messBx195", Culture);
            }
        }

        public static string _messBx196
        {
            get
            {
                return ResourceManager.GetString("_messBx196", Culture);
            }
        }

        public static string _messx1
        {
            get
            {
                return ResourceManager.GetString("_messx1", Culture);
            }
        }

        public static string _messx10
        {
            get
            {
                return ResourceManager.GetString("_messx10", Culture);
            }
        }

        public static string _messx100
        {
            get
            {
                return ResourceManager.GetString("_messx100", Culture);
            }
        }

        public static string _messx101
        {
            get
            {
                return ResourceManager.GetString("_messx101", Culture);
            }
        }

        public static string _messx102
        {
            get
            {
                return ResourceManager.GetString("_messx102", Culture);
            }
        }

        public static string _messx103
        {
            get
            {
                return ResourceManager.GetString("_messx103", Culture);
            }
        }

        public static string _messx104
        {
            get
            {
                return ResourceManager.GetString("_messx104", Culture);
            }
        }

        public static string _messx105
        {
            get
            {
                return ResourceManager.GetString("_messx105", Culture);
            }
        }

        public static string _messx106
        {
            get
            {
                return ResourceManager.GetString("_messx106", Culture);
            }
        }

        public static string _messx107
        {
            get
            {
                return ResourceManager.GetString("_messx107", Culture);
            }
        }

        public static string _messx108
        {
            get
            {
                return ResourceManager.GetString("_messx108", Culture);
            }
        }

        public static string _messx109
        {
            get
            {
                return ResourceManager.GetString("_messx109", Culture);
            }
        }

        public static string _messx11
        {
            get
            {
                return ResourceManager.GetString("_messx11", Culture);
            }
        }

        public static string _messx110
        {
            get
            {
                return ResourceManager.GetString("_messx110", Culture);
            }
        }

        public static string _messx111
        {
            get
            {
                return ResourceManager.GetString("_messx111", Culture);
            }
        }

        public static string _messx112
        {
            get
            {
                return ResourceManager.GetString("_messx112", Culture);
            }
        }

        public static string _messx113
        {
            get
            {
                return ResourceManager.GetString("_messx113", Culture);
            }
        }

        public static string _messx114
        {
            get
            {
                return ResourceManager.GetString("_messx114", Culture);
            }
        }

        public static string _messx115
        {
            get
            {
                return ResourceManager.GetString("_messx115", Culture);
            }
        }

        public static string _messx116
        {
            get
            {
                return ResourceManager.GetString("_messx116", Culture);
            }
        }

        public static string _messx117
        {
            get
            {
                return ResourceManager.GetString("_messx117", Culture);
            }
        }

        public static string _messx118
        {
            get
            {
                return ResourceManager.GetString("_messx118", Culture);
            }
        }

        public static string _messx119
        {
            get
            {
                return ResourceManager.GetString("_messx119", Culture);
            }
        }

        public static string _messx12
        {
            get
            {
                return ResourceManager.GetString("_messx12", Culture);
            }
        }

        public static string _messx120
        {
            get
            {
                return ResourceManager.GetString("_messx120", Culture);
            }
        }

        public static string _messx121
        {
            get
            {
                return ResourceManager.GetString("_messx121", Culture);
            }
        }

        public static string _messx122
        {
            get
            {
                return ResourceManager.GetString("_messx122", Culture);
            }
        }

        public static string _messx123
        {
            get
            {
                return ResourceManager.GetString("_messx123", Culture);
            }
        }

        public static string _messx124
        {
            get
            {
                return ResourceManager.GetString("_messx124", Culture);
            }
        }

        public static string _messx125
        {
            get
            {
                return ResourceManager.GetString("_messx125", Culture);
            }
        }

        public static string _messx126
        {
            get
            {
                return ResourceManager.GetString("_messx126", Culture);
            }
        }

        public static string _messx127
        {
            get
            {
                return ResourceManager.GetString("_messx127", Culture);
            }
        }

        public static string _messx128
        {
            get
            {
                return ResourceManager.GetString("_messx128", Culture);
            }
        }

        public static string _messx129
        {
            get
            {
                return ResourceManager.GetString("_messx129", Culture);
            }
        }

        public static string _messx13
        {
            get
            {
                return ResourceManager.GetString("_messx13", Culture);
            }
        }

        public static string _messx130
        {
            get
            {
                return ResourceManager.GetString("_messx130", Culture);
            }
        }

        public static string _messx131
        {
            get
            {
                return ResourceManager.GetString("_messx131", Culture);
            }
        }

        public static string _messx132
        {
            get
            {
                return ResourceManager.GetString("_messx132", Culture);
            }
        }

        public static string _messx133
        {
            get
            {
                return ResourceManager.GetString("_messx133", Culture);
            }
        }

        public static string _messx134
        {
            get
            {
                return ResourceManager.GetString("_messx134", Culture);
            }
        }

        public static string _messx135
        {
            get
            {
                return ResourceManager.GetString("_messx135", Culture);
            }
        }

        public static string _messx136
        {
            get
            {
                return ResourceManager.GetString("_messx136", Culture);
            }
        }

        public static string _messx137
        {
            get
            {
                return ResourceManager.GetString("_messx137", Culture);
            }
        }

        public static string _messx138
        {
            get
            {
                return ResourceManager.GetString("_messx138", Culture);
            }
        }

        public static string _messx139
        {
            get
            {
                return ResourceManager.GetString("_messx139", Culture);
            }
        }

        public static string _messx14
        {
            get
            {
                return ResourceManager.GetString("_messx14", Culture);
            }
        }

        public static string _messx140
        {
            get
            {
                return ResourceManager.GetString("_messx140", Culture);
            }
        }

        public static string _messx141
        {
            get
            {
                return ResourceManager.GetString("_messx141", Culture);
            }
        }

        public static string _messx142
        {
            get
            {
                return ResourceManager.GetString("_messx142", Culture);
            }
        }

        public static string _messx143
        {
            get
            {
                return ResourceManager.GetString("_messx143", Culture);
            }
        }

        public static string _messx144
        {
            get
            {
                return ResourceManager.GetString("_messx144", Culture);
            }
        }

        public static string _messx145
        {
            get
            {
                return ResourceManager.GetString("_messx145", Culture);
            }
        }

        public static string _messx146
        {
            get
            {
                return ResourceManager.GetString("_messx146", Culture);
            }
        }

        public static string _messx147
        {
            get
            {
                return ResourceManager.GetString("_messx147", Culture);
            }
        }

        public static string _messx148
        {
            get
            {
                return ResourceManager.GetString("_messx148", Culture);
            }
        }

        public static string _messx149
        {
            get
            {
                return ResourceManager.GetString("_messx149", Culture);
            }
        }

        public static string _messx15
        {
            get
            {
                return ResourceManager.GetString("_messx15", Culture);
            }
        }

        public static string _messx150
        {
            get
            {
                return ResourceManager.GetString("_messx150", Culture);
            }
        }

        public static string _messx151
        {
            get
            {
                return ResourceManager.GetString("_messx151", Culture);
            }
        }

        public static string _messx152
        {
            get
            {
                return ResourceManager.GetString("_messx152", Culture);
            }
        }

        public static string _messx153
        {
            get
            {
                return ResourceManager.GetString("_messx153", Culture);
            }
        }

        public static string _messx154
        {
            get
            {
                return ResourceManager.GetString("_messx154", Culture);
            }
        }

        public static string _messx155
        {
            get
            {
                return ResourceManager.GetString("_messx155", Culture);
            }
        }

        public static string _messx156
        {
            get
            {
                return ResourceManager.GetString("_messx156", Culture);
            }
        }

        public static string _messx157
        {
            get
            {
                return ResourceManager.GetString("_messx157", Culture);
            }
        }

        public static string _messx158
        {
            get
            {
                return ResourceManager.GetString("_messx158", Culture);
            }
        }

        public static string _messx159
        {
            get
            {
                return ResourceManager.GetString("_messx159", Culture);
            }
        }

        public static string _messx16
        {
            get
            {
                return ResourceManager.GetString("_messx16", Culture);
            }
        }

        public static string _messx160
        {
            get
            {
                return ResourceManager.GetString("_messx160", Culture);
            }
        }

        public static string _messx161
        {
            get
            {
                return ResourceManager.GetString("_messx161", Culture);
            }
        }

        public static string _messx162
        {
            get
            {
                return ResourceManager.GetString("_messx162", Culture);
            }
        }

        public static string _messx163
        {
            get
            {
                return ResourceManager.GetString("_messx163", Culture);
            }
        }

        public static string _messx164
        {
            get
            {
                return ResourceManager.GetString("_messx164", Culture);
            }
        }

        public static string _messx165
        {
            get
            {
                return ResourceManager.GetString("_messx165", Culture);
            }
        }

        public static string _messx166
        {
            get
            {
                return ResourceManager.GetString("_messx166", Culture);
            }
        }

        public static string _messx167
        {
            get
            {
                return ResourceManager.GetString("_messx167", Culture);
            }
        }

        public static string _messx168
        {
            get
            {
                return ResourceManager.GetString("_messx168", Culture);
            }
        }

        public static string _messx169
        {
            get
            {
                return ResourceManager.GetString("_messx169", Culture);
            }
        }

        public static string _messx17
        {
            get
            {
                return ResourceManager.GetString("_messx17", Culture);
            }
        }

        public static string _messx170
        {
            get
            {
                return ResourceManager.GetString("_messx170", Culture);
            }
        }

        public static string _messx171
        {
            get
            {
                return ResourceManager.GetString("_messx171", Culture);
            }
        }

        public static string _messx172
        {
            get
            {
                return ResourceManager.GetString("_messx172", Culture);
            }
        }

        public static string _messx173
        {
            get
            {
                return ResourceManager.GetString("_messx173", Culture);
            }
        }

        public static string _messx174
        {
            get
            {
                return ResourceManager.GetString("_messx174", Culture);
            }
        }

        public static string _messx175
        {
            get
            {
                return ResourceManager.GetString("_messx175", Culture);
            }
        }

        public static string _messx176
        {
            get
            {
                return ResourceManager.GetString("_messx176", Culture);
            }
        }

        public static string _messx177
        {
            get
            {
                return ResourceManager.GetString("_messx177", Culture);
            }
        }

        public static string _messx178
        {
            get
            {
                return ResourceManager.GetString("_messx178", Culture);
            }
        }

        public static string _messx179
        {
            get
            {
                return ResourceManager.GetString("_messx179", Culture);
            }
        }

        public static string _messx18
        {
            get
            {
                return ResourceManager.GetString("_messx18", Culture);
            }
        }

        public static string _messx180
        {
            get
            {
                return ResourceManager.GetString("_messx180", Culture);
            }
        }

        public static string _messx181
        {
            get
            {
                return ResourceManager.GetString("_messx181", Culture);
            }
        }

        public static string _messx182
        {
            get
            {
                return ResourceManager.GetString("_messx182", Culture);
            }
        }

        public static string _messx183
        {
            get
            {
                return ResourceManager.GetString("_messx183", Culture);
            }
        }

        public static string _messx184
        {
            get
            {
                return ResourceManager.GetString("_messx184", Culture);
            }
        }

        public static string _messx185
        {
            get
            {
                return ResourceManager.GetString("_messx185", Culture);
            }
        }

        public static string _messx186
        {
            get
            {
                return ResourceManager.GetString("_messx186", Culture);
            }
        }

        public static string _messx187
        {
            get
            {
                return ResourceManager.GetString("_messx187", Culture);
            }
        }

        public static string _messx188
        {
            get
            {
                return ResourceManager.GetString("_messx188", Culture);
            }
        }

        public static string _messx189
        {
            get
            {
                return ResourceManager.GetString("_messx189", Culture);
            }
        }

        public static string _messx19
        {
            get
            {
                return ResourceManager.GetString("_messx19", Culture);
            }
        }

        public static string _messx190
        {
            get
            {
                return ResourceManager.GetString("_messx190", Culture);
            }
        }

        public static string _messx191
        {
            get
            {
                return ResourceManager.GetString("_messx191", Culture);
            }
        }

        public static string _messx192
        {
            get
            {
                return ResourceManager.GetString("_messx192", Culture);
            }
        }

        public static string _messx193
        {
            get
            {
                return ResourceManager.GetString("_messx193", Culture);
            }
        }

        public static string _messx194
        {
            get
            {
                return ResourceManager.GetString("_messx194", Culture);
            }
        }

        public static string _messx195
        {
            get
            {
                return ResourceManager.GetString("_messx195", Culture);
            }
        }

        public static string _messx196
        {
            get
            {
                return ResourceManager.GetString("_messx196", Culture);
            }
        }

        public static string _messx197
        {
            get
            {
                return ResourceManager.GetString("_messx197", Culture);
            }
        }

        public static string _messx198
        {
            get
            {
                return ResourceManager.GetString("_messx198", Culture);
            }
        }

        public static string _messx199
        {
            get
            {
                return ResourceManager.GetString("_messx199", Culture);
            }
        }

        public static string _messx2
        {
            get
            {
                return ResourceManager.GetString("_messx2", Culture);
            }
        }

        public static string _messx20
        {
            get
            {
                return ResourceManager.GetString("_messx20", Culture);
            }
        }

        public static string _messx200
        {
            get
            {
                return ResourceManager.GetString("_messx200", Culture);
            }
        }

        public static string _messx202
        {
            get
            {
                return ResourceManager.GetString("_messx202", Culture);
            }
        }

        public static string _messx203
        {
            get
            {
                return ResourceManager.GetString("_messx203", Culture);
            }
        }

        public static string _messx204
        {
            get
            {
                return ResourceManager.GetString("_messx204", Culture);
            }
        }

        public static string _messx205
        {
            get
            {
                return ResourceManager.GetString("_messx205", Culture);
            }
        }

        public static string _messx206
        {
            get
            {
                return ResourceManager.GetString("_messx206", Culture);
            }
        }

        public static string _messx207
        {
            get
            {
                return ResourceManager.GetString("_messx207", Culture);
            }
        }

        public static string _messx208
        {
            get
            {
                return ResourceManager.GetString("_messx208", Culture);
            }
        }

        public static string _messx209
        {
            get
            {
                return ResourceManager.GetString("_messx209", Culture);
            }
        }

        public static string _messx21
        {
            get
            {
                return ResourceManager.GetString("_messx21", Culture);
            }
        }

        public static string _messx210
        {
            get
            {
                return ResourceManager.GetString("_messx210", Culture);
            }
        }

        public static string _messx211
        {
            get
            {
                return ResourceManager.GetString("_messx211", Culture);
            }
        }

        public static string _messx212
        {
            get
            {
                return ResourceManager.GetString("_messx212", Culture);
            }
        }

        public static string _messx213
        {
            get
            {
                return ResourceManager.GetString("_messx213", Culture);
            }
        }

        public static string _messx214
        {
            get
            {
                return ResourceManager.GetString("_messx214", Culture);
            }
        }

        public static string _messx215
        {
            get
            {
                return ResourceManager.GetString("_messx215", Culture);
            }
        }

        public static string _messx216
        {
            get
            {
                return ResourceManager.GetString("_messx216", Culture);
            }
        }

        public static string _messx217
        {
            get
            {
                return ResourceManager.GetString("_messx217", Culture);
            }
        }

        public static string _messx218
        {
            get
            {
                return ResourceManager.GetString("_messx218", Culture);
            }
        }

        public static string _messx219
        {
            get
            {
                return ResourceManager.GetString("_messx219", Culture);
            }
        }

        public static string _messx22
        {
            get
            {
                return ResourceManager.GetString("_messx22", Culture);
            }
        }

        public static string _messx220
        {
            get
            {
                return ResourceManager.GetString("_messx220", Culture);
            }
        }

        public static string _messx221
        {
            get
            {
                return ResourceManager.GetString("_messx221", Culture);
            }
        }

        public static string _messx222
        {
            get
            {
                return ResourceManager.GetString("_messx222", Culture);
            }
        }

        public static string _messx223
        {
            get
            {
                return ResourceManager.GetString("_messx223", Culture);
            }
        }

        public static string _messx224
        {
            get
            {
                return ResourceManager.GetString("_messx224", Culture);
            }
        }

        public static string _messx225
        {
            get
            {
                return ResourceManager.GetString("_messx225", Culture);
            }
        }

        public static string _messx226
        {
            get
            {
                return ResourceManager.GetString("_messx226", Culture);
            }
        }

        public static string _messx227
        {
            get
            {
                return ResourceManager.GetString("_messx227", Culture);
            }
        }

        public static string _messx228
        {
            get
            {
                return ResourceManager.GetString("_messx228", Culture);
            }
        }

        public static string _messx229
        {
            get
            {
                return ResourceManager.GetString("_messx229", Culture);
            }
        }

        public static string _messx23
        {
            get
            {
                return ResourceManager.GetString("_messx23", Culture);
            }
        }

        public static string _messx230
        {
            get
            {
                return ResourceManager.GetString("_messx230", Culture);
            }
        }

        public static string _messx231
        {
            get
            {
                return ResourceManager.GetString("_messx231", Culture);
            }
        }

        public static string _messx232
        {
            get
            {
                return ResourceManager.GetString("_messx232", Culture);
            }
        }

        public static string _messx233
        {
            get
            {
                return ResourceManager.GetString("_messx233", Culture);
            }
        }

        public static string _messx234
        {
            get
            {
                return ResourceManager.GetString("_messx234", Culture);
            }
        }

        public static string _messx235
        {
            get
            {
                return ResourceManager.GetString("_messx235", Culture);
            }
        }

        public static string _messx236
        {
            get
            {
                return ResourceManager.GetString("_messx236", Culture);
            }
        }

        public static string _messx237
        {
            get
            {
                return ResourceManager.GetString("_messx237", Culture);
            }
        }

        public static string _messx238
        {
            get
            {
                return ResourceManager.GetString("_messx238", Culture);
            }
        }

        public static string _messx24
        {
            get
            {
                return ResourceManager.GetString("_messx24", Culture);
            }
        }

        public static string _messx240
        {
            get
            {
                return ResourceManager.GetString("_messx240", Culture);
            }
        }

        public static string _messx241
        {
            get
            {
                return ResourceManager.GetString("_messx241", Culture);
            }
        }

        public static string _messx242
        {
            get
            {
                return ResourceManager.GetString("_messx242", Culture);
            }
        }

        public static string _messx243
        {
            get
            {
                return ResourceManager.GetString("_messx243", Culture);
            }
        }

        public static string _messx244
        {
            get
            {
                return ResourceManager.GetString("_messx244", Culture);
            }
        }

        public static string _messx245
        {
            get
            {
                return ResourceManager.GetString("_messx245", Culture);
            }
        }

        public static string _messx246
        {
            get
            {
                return ResourceManager.GetString("_messx246", Culture);
            }
        }

        public static string _messx247
        {
            get
            {
                return ResourceManager.GetString("_messx247", Culture);
            }
        }

        public static string _messx248
        {
            get
            {
                return ResourceManager.GetString("_messx248", Culture);
            }
        }

        public static string _messx25
        {
            get
            {
                return ResourceManager.GetString("_messx25", Culture);
            }
        }

        public static string _messx250
        {
            get
            {
                return ResourceManager.GetString("_messx250", Culture);
            }
        }

        public static string _messx251
        {
            get
            {
                return ResourceManager.GetString("_messx251", Culture);
            }
        }

        public static string _messx252
        {
            get
            {
                return ResourceManager.GetString("_messx252", Culture);
            }
        }

        public static string _messx253
        {
            get
            {
                return ResourceManager.GetString("_messx253", Culture);
            }
        }

        public static string _messx254
        {
            get
            {
                return ResourceManager.GetString("_messx254", Culture);
            }
        }

        public static string _messx255
        {
            get
            {
                return ResourceManager.GetString("_messx255", Culture);
            }
        }

        public static string _messx256
        {
            get
            {
                return ResourceManager.GetString("_messx256", Culture);
            }
        }

        public static string _messx257
        {
            get
            {
                return ResourceManager.GetString("_messx257", Culture);
            }
        }

        public static string _messx258
        {
            get
            {
                return ResourceManager.GetString("_messx258", Culture);
            }
        }

        public static string _messx26
        {
            get
            {
                return ResourceManager.GetString("_messx26", Culture);
            }
        }

        public static string _messx27
        {
            get
            {
                return ResourceManager.GetString("_messx27", Culture);
            }
        }

        public static string _messx28
        {
            get
            {
                return ResourceManager.GetString("_messx28", Culture);
            }
        }

        public static string _messx29
        {
            get
            {
                return ResourceManager.GetString("_messx29", Culture);
            }
        }

        public static string _messx3
        {
            get
            {
                return ResourceManager.GetString("_messx3", Culture);
            }
        }

        public static string _messx30
        {
            get
            {
                return ResourceManager.GetString("_messx30", Culture);
            }
        }

        public static string _messx31
        {
            get
            {
                return ResourceManager.GetString("_messx31", Culture);
            }
        }

        public static string _messx32
        {
            get
            {
                return ResourceManager.GetString("_messx32", Culture);
            }
        }

        public static string _messx33
        {
            get
            {
                return ResourceManager.GetString("_messx33", Culture);
            }
        }

        public static string _messx34
        {
            get
            {
                return ResourceManager.GetString("_messx34", Culture);
            }
        }

        public static string _messx35
        {
            get
            {
                return ResourceManager.GetString("_messx35", Culture);
            }
        }

        public static string _messx36
        {
            get
            {
                return ResourceManager.GetString("_messx36", Culture);
            }
        }

        public static string _messx37
        {
            get
            {
                return ResourceManager.GetString("_messx37", Culture);
            }
        }

        public static string _messx38
        {
            get
            {
                return ResourceManager.GetString("_messx38", Culture);
            }
        }

        public static string _messx39
        {
            get
            {
                return ResourceManager.GetString("_messx39", Culture);
            }
        }

        public static string _messx4
        {
            get
            {
                return ResourceManager.GetString("_messx4", Culture);
            }
        }

        public static string _messx40
        {
            get
            {
                return ResourceManager.GetString("_messx40", Culture);
            }
        }

        public static string _messx41
        {
            get
            {
                return ResourceManager.GetString("_messx41", Culture);
            }
        }

        public static string _messx42
        {
            get
            {
                return ResourceManager.GetString("_messx42", Culture);
            }
        }

        public static string _messx43
        {
            get
            {
                return ResourceManager.GetString("_messx43", Culture);
            }
        }

        public static string _messx44
        {
            get
            {
                return ResourceManager.GetString("_messx44", Culture);
            }
        }

        public static string _messx45
        {
            get
            {
                return ResourceManager.GetString("_messx45", Culture);
            }
        }

        public static string _messx46
        {
            get
            {
                return ResourceManager.GetString("_messx46", Culture);
            }
        }

        public static string _messx47
        {
            get
            {
                return ResourceManager.GetString("_messx47", Culture);
            }
        }

        public static string _messx48
        {
            get
            {
                return ResourceManager.GetString("_messx48", Culture);
            }
        }

        public static string _messx49
        {
            get
            {
                return ResourceManager.GetString("_messx49", Culture);
            }
        }

        public static string _messx5
        {
            get
            {
                return ResourceManager.GetString("_messx5", Culture);
            }
        }

        public static string _messx50
        {
            get
            {
                return ResourceManager.GetString("_messx50", Culture);
            }
        }

        public static string _messx51
        {
            get
            {
                return ResourceManager.GetString("_messx51", Culture);
            }
        }

        public static string _messx52
        {
            get
            {
                return ResourceManager.GetString("_messx52", Culture);
            }
        }

        public static string _messx53
        {
            get
            {
                return ResourceManager.GetString("_messx53", Culture);
            }
        }

        public static string _messx54
        {
            get
            {
                return ResourceManager.GetString("_messx54", Culture);
            }
        }

        public static string _messx55
        {
            get
            {
                return ResourceManager.GetString("_messx55", Culture);
            }
        }

        public static string _messx56
        {
            get
            {
                return ResourceManager.GetString("_messx56", Culture);
            }
        }

        public static string _messx57
        {
            get
            {
                return ResourceManager.GetString("_messx57", Culture);
            }
        }

        public static string _messx58
        {
            get
            {
                return ResourceManager.GetString("_messx58", Culture);
            }
        }

        public static string _messx59
        {
            get
            {
                return ResourceManager.GetString("_messx59", Culture);
            }
        }

        public static string _messx6
        {
            get
            {
                return ResourceManager.GetString("_messx6", Culture);
            }
        }

        public static string _messx60
        {
            get
            {
                return ResourceManager.GetString("_messx60", Culture);
            }
        }

        public static string _messx61
        {
            get
            {
                return ResourceManager.GetString("_messx61", Culture);
            }
        }

        public static string _messx62
        {
            get
            {
                return ResourceManager.GetString("_messx62", Culture);
            }
        }

        public static string _messx63
        {
            get
            {
                return ResourceManager.GetString("_messx63", Culture);
            }
        }

        public static string _messx64
        {
            get
            {
                return ResourceManager.GetString("_messx64", Culture);
            }
        }

        public static string _messx65
        {
            get
            {
                return ResourceManager.GetString("_messx65", Culture);
            }
        }

        public static string _messx66
        {
            get
            {
                return ResourceManager.GetString("_messx66", Culture);
            }
        }

        public static string _messx67
        {
            get
            {
                return ResourceManager.GetString("_messx67", Culture);
            }
        }

        public static string _messx68
        {
            get
            {
                return ResourceManager.GetString("_messx68", Culture);
            }
        }

        public static string _messx69
        {
            get
            {
                return ResourceManager.GetString("_messx69", Culture);
            }
        }

        public static string _messx7
        {
            get
            {
                return ResourceManager.GetString("_messx7", Culture);
            }
        }

        public static string _messx70
        {
            get
            {
                return ResourceManager.GetString("_messx70", Culture);
            }
        }

        public static string _messx71
        {
            get
            {
                return ResourceManager.GetString("_messx71", Culture);
            }
        }

        public static string _messx72
        {
            get
            {
                return ResourceManager.GetString("_messx72", Culture);
            }
        }

        public static string _messx73
        {
            get
            {
                return ResourceManager.GetString("_messx73", Culture);
            }
        }

        public static string _messx74
        {
            get
            {
                return ResourceManager.GetString("_messx74", Culture);
            }
        }

        public static string _messx75
        {
            get
            {
                return ResourceManager.GetString("_messx75", Culture);
            }
        }

        public static string _messx77
        {
            get
            {
                return ResourceManager.GetString("_messx77", Culture);
            }
        }

        public static string _messx78
        {
            get
            {
                return ResourceManager.GetString("_messx78", Culture);
            }
        }

        public static string _messx79
        {
            get
            {
                return ResourceManager.GetString("_messx79", Culture);
            }
        }

        public static string _messx8
        {
            get
            {
                return ResourceManager.GetString("_messx8", Culture);
            }
        }

        public static string _messx80
        {
            get
            {
                return ResourceManager.GetString("_messx80", Culture);
            }
        }

        public static string _messx81
        {
            get
            {
                return ResourceManager.GetString("_messx81", Culture);
            }
        }

        public static string _messx82
        {
            get
            {
                return ResourceManager.GetString("_messx82", Culture);
            }
        }

        public static string _messx83
        {
            get
            {
                return ResourceManager.GetString("_messx83", Culture);
            }
        }

        public static string _messx84
        {
            get
            {
                return ResourceManager.GetString("_messx84", Culture);
            }
        }

        public static string _messx85
        {
            get
            {
                return ResourceManager.GetString("_messx85", Culture);
            }
        }

        public static string _messx86
        {
            get
            {
                return ResourceManager.GetString("_messx86", Culture);
            }
        }

        public static string _messx87
        {
            get
            {
                return ResourceManager.GetString("_messx87", Culture);
            }
        }

        public static string _messx88
        {
            get
            {
                return ResourceManager.GetString("_messx88", Culture);
            }
        }

        public static string _messx89
        {
            get
            {
                return ResourceManager.GetString("_messx89", Culture);
            }
        }

        public static string _messx9
        {
            get
            {
                return ResourceManager.GetString("_messx9", Culture);
            }
        }

        public static string _messx90
        {
            get
            {
                return ResourceManager.GetString("_messx90", Culture);
            }
        }

        public static string _messx91
        {
            get
            {
                return ResourceManager.GetString("_messx91", Culture);
            }
        }

        public static string _messx92
        {
            get
            {
                return ResourceManager.GetString("_messx92", Culture);
            }
        }

        public static string _messx93
        {
            get
            {
                return ResourceManager.GetString("_messx93", Culture);
            }
        }

        public static string _messx94
        {
            get
            {
                return ResourceManager.GetString("_messx94", Culture);
            }
        }

        public static string _messx95
        {
            get
            {
                return ResourceManager.GetString("_messx95", Culture);
            }
        }

        public static string _messx96
        {
            get
            {
                return ResourceManager.GetString("_messx96", Culture);
            }
        }

        public static string _messx98
        {
            get
            {
                return ResourceManager.GetString("_messx98", Culture);
            }
        }

        public static string _messx99
        {
            get
            {
                return ResourceManager.GetString("_messx99", Culture);
            }
        }

        public static string _MinRadMess
        {
            get
            {
                return ResourceManager.GetString("_MinRadMess", Culture);
            }
        }

        public static string _modalName1
        {
            get
            {
                return ResourceManager.GetString("_modalName1", Culture);
            }
        }

        public static string _modalName10
        {
            get
            {
                return ResourceManager.GetString("_modalName10", Culture);
            }
        }

        public static string _modalName11
        {
            get
            {
                return ResourceManager.GetString("_modalName11", Culture);
            }
        }

        public static string _modalName12
        {
            get
            {
                return ResourceManager.GetString("_modalName12", Culture);
            }
        }

        public static string _modalName13
        {
            get
            {
                return ResourceManager.GetString("_modalName13", Culture);
            }
        }

        public static string _modalName14
        {
            get
            {
                return ResourceManager.GetString("_modalName14", Culture);
            }
        }

        public static string _modalName15
        {
            get
            {
                return ResourceManager.GetString("_modalName15", Culture);
            }
        }

        public static string _modalName2
        {
            get
            {
                return ResourceManager.GetString("_modalName2", Culture);
            }
        }

        public static string _modalName3
        {
            get
            {
                return ResourceManager.GetString("_modalName3", Culture);
            }
        }

        public static string _modalName4
        {
            get
            {
                return ResourceManager.GetString("_modalName4", Culture);
            }
        }

        public static string _modalName5
        {
            get
            {
                return ResourceManager.GetString("_modalName5", Culture);
            }
        }

        public static string _modalName6
        {
            get
            {
                return ResourceManager.GetString("_modalName6", Culture);
            }
        }

        public static string _modalName7
        {
            get
            {
                return ResourceManager.GetString("_modalName7", Culture);
            }
        }

        public static string _modalName8
        {
            get
            {
                return ResourceManager.GetString("_modalName8", Culture);
            }
        }

        public static string _modalName9
        {
            get
            {
                return ResourceManager.GetString("_modalName9", Culture);
            }
        }

        public static string _modemController
        {
            get
            {
                return ResourceManager.GetString("_modemController", Culture);
            }
        }

        public static string _modemInternal
        {
            get
            {
                return ResourceManager.GetString("_modemInternal", Culture);
            }
        }

        public static string _newproj1
        {
            get
            {
                return ResourceManager.GetString("_newproj1", Culture);
            }
        }

        public static string _noNetworkConnection
        {
            get
            {
                return ResourceManager.GetString("_noNetworkConnection", Culture);
            }
        }

        public static string _normal
        {
            get
            {
                return ResourceManager.GetString("_normal", Culture);
            }
        }

        public static string _north
        {
            get
            {
                return ResourceManager.GetString("_north", Culture);
            }
        }

        public static string _Northing
        {
            get
            {
                return ResourceManager.GetString("_Northing", Culture);
            }
        }

        public static string _Notavail
        {
            get
            {
                return ResourceManager.GetString("_Notavail", Culture);
            }
        }
    }
}
