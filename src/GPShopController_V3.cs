/*
 * Runs the in-app purchase flow for the GP shop. It queues server requests on NetworkManager_V3,
 * gates each purchase behind a stored or newly entered birth date, and drives the Android store
 * through a frame-by-frame mode machine in main4Android. Update first gives that machine the
 * frame, and only when it reports no work does Update watch for queued request batches to drain
 * and act on the flags their final callback threads set. Fields such as m_selectedItem, nowTime,
 * c_age, ageLimit and m_money are written by request callbacks and read by later steps, and
 * initPurchase fills m_list, which startPayment and both money requests index.
 */
using System.Collections.Generic;
using UnityEngine;
using PrilaLio.GameConnect;
using static PrilaLio.GameConnectProt;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class GPShopController_V3 : MonoBehaviour
{
    public static bool[] m_waitProduct = new bool [5];



    /// <summary>
    /// Mode number of the main4Android state machine, held in tempMode: 0 restarts it, 3 is idle, 4
    /// to 7 follow a purchase started here, and 2 and 21 to 23 drain purchases the store already
    /// holds.
    /// </summary>
    private int m_mode                          
    {
        get { return tempMode;}
        set { tempMode = value;}
    }    

        [SerializeField]
        private GameObject simpleDialogPrefab;

        [SerializeField]
        private GameObject selectedDialogPrefab;

        [SerializeField]

        private DateInputPopup_V3 dateInputPopup_V3;

        [SerializeField]
        private ActiveCheckPopup_V3 confirmPopup_V3;

        [SerializeField]
        private ActiveCheckPopup_V3 errorPopup_V3;

        [SerializeField]
        private ActiveCheckPopup_V3 consentPopup_V3;

         [SerializeField]
        private Transform popupParent;

        [SerializeField]
        private ShopSceneManager_V3 shopScene;

        private int debug_key_code = 4; 


        /// <summary>
        /// Set by the last callback thread of the startBuyConnet batch and cleared by Update after
        /// it refreshes the shown balance.
        /// </summary>
        private bool successConnectFlg;
        /// <summary>
        /// Set by the last callback thread of the SaveDate batch and cleared by Update when it
        /// starts the waiting purchase.
        /// </summary>
        private bool dateConnectFlg;


        /// <summary>
        /// Filled by the payment master request; createCheckPaymentThread indexes its list with
        /// m_selectedItem.
        /// </summary>
        private PrilaLio.GameConnectProt.get_all_payment_master_R m_peyment_master;

        /// <summary>
        /// Five products built by initPurchase, indexed by m_selectedItem.
        /// </summary>
        private List<Product> m_list;

        /// <summary>
        /// Set when startPayment hands a purchase to the store and cleared in mode 4 once the store
        /// stops waiting.
        /// </summary>
        private bool m_wait;
        private int m_selectedItem;

        /// <summary>
        /// Balance from the player-info response, raised by createMoneyThreadAndroid on success and
        /// copied to the global user data by createEndCall.
        /// </summary>
        private int m_money;


        /// <summary>
        /// Zero-padded birth-date parts kept between the date confirmation and
        /// createSaveAgeDataThread, which concatenates them.
        /// </summary>
        string tempYear = string.Empty;
        string tempMonth = string.Empty;
        string tempDay = string.Empty;

        private string c_age;//年齢

        /// <summary>
        /// Stays 255 until the birth-day request succeeds, and returns to 255 when it fails. It is
        /// 2 when the server holds no birth date and 0 when it does; any non-zero value sends
        /// checkPayment to date entry.
        /// </summary>
        private byte ageLimit = byte.MaxValue;

        /// <summary>
        /// Server time from createTimeThread, used by both age checks.
        /// </summary>
        private DateTime nowTime;
        /// <summary>
        /// Pending store purchase read in mode 2 and consumed in mode 22.
        /// </summary>
        private AndroidJavaObject tempPurchase;

        private int tempMode;

        private float time_dump;



        void Start ()
        {

        }

        void Update ()
        {
            // main4Android returns true while it has work, and the rest of Update then waits. It
            // returns false in idle mode 3, in the frame mode 6 starts consuming, when mode 7
            // finishes, and for an unknown mode.
            if (main4Android ()) 
            {
                return;
            }

            // An empty request list with the flag set means the startBuyConnet batch has passed
            // its final callback thread, so the shown GP balance is refreshed once.
            if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 && successConnectFlg)
            {
                successConnectFlg = false;

                shopScene.moneyText.text = GlobalDatas.m_userdata.m_money.ToString();
            }

            // The same check for the SaveDate batch: once the birth date is saved and read back,
            // the purchase that asked for it starts.
            if (SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Count == 0 && dateConnectFlg) 
            {
                dateConnectFlg = false;
                startPayment();
            }
        }


        /// <summary>
        /// 課金画面の初期接続
        /// </summary> 
        public void startBuyConnet ()
        {
        
        
            // Requests are appended in this order with the flag-setting callback last; unlike
            // SaveDate, this method does not call StartConnet.
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(getPaymentMasterThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createCheckPaymentThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLoginCheckThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createTimeThread());
            // Reading the stored birth date here sets c_age and ageLimit, which decide whether
            // checkPayment asks for a date.
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLocaAgeDataThread());
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(() =>
            {
                this.successConnectFlg = true;
            })); 
        }


        public void initPurchase ()
        {
            // Mode 0 restarts main4Android. After one frame it waits for the store to stop waiting
            // and then works through purchases the store already holds.
            m_mode = 0;

            // Prices and product codes are paired by index; selectedItem 2, for example, means
            // price 1000 and code "1000_gp".
            int[] tempMoneys = new int[]{350, 600, 1000, 2000, 3000};

            string[] tempProducts = new string[]{"350_gp", "600_gp", "1000_gp", "2000_gp", "3000_gp"};
            m_list = new List<Product>();

            for (int i = 0; i < tempMoneys.Length; i++ ) 
            {
                Product tempProduct = new Product()
                {
                    m_price = tempMoneys[i],
                    m_code = tempProducts[i]
                };
                m_list.Add(tempProduct);
            }
            AndroidStoreManager.initPurchase_V3 ();
        }
        /// <summary>
        /// 課金開始
        /// </summary>
        /// <param name="selectedItem"></param>
        public void checkPayment (int selectedItem)
        {

            m_selectedItem = selectedItem;
            // ageLimit is 0 only after the server returned a stored birth date; the initial 255, a
            // failed lookup and a missing date all lead to date entry.
            if (ageLimit != 0)
            {

            dateInputPopup ();

            }
            else if (ageLimit == 0)
            {
                // c_age is read as eight digits, year, month and day, the layout
                // createSaveAgeDataThread sends.
                int tempYear = int.Parse(c_age.Substring(0,4));
                int tempMonth = int.Parse(c_age.Substring (4, 2));
                int tempDay = int.Parse(c_age.Substring (6, 2));
                DateTime tempTime = new DateTime(tempYear,tempMonth,tempDay);

                // When ALVEDEXCondition.ageCheck20 returns true for nowTime and the birth date,
                // payment starts at once; otherwise the consent popup's callback has to start it.
                if (ALVEDEXCondition.ageCheck20 (nowTime, tempTime)) 
                {
                    startPayment ();
                }else
                {
                    consentPopup_V3.Init (string.Empty, () => 
                    {
                        startPayment();
                    });
                }
            }

        }

        void startPayment ()
        {
            // Example: a balance of 999000 plus the 1000 product gives 1000000, above the 999990
            // cap, so only the red notice appears and nothing is bought.
            int tempNumber = GlobalDatas.m_userdata.m_money + m_list[m_selectedItem].m_price;

            if (tempNumber > 999990)
            {
                CreatePopup<RedTextPopup_V3>(simpleDialogPrefab, popupParent).Init("所持最大GPの 999,990 をオーバーするので\nこれ以上購入できません。");
                return;
            }
            AndroidStoreManager.purchase(m_list[m_selectedItem].m_code, LocalSaveData.user_id.ToString());
            // Mode 4 makes main4Android wait on following frames for the store's result for this
            // purchase.
            m_mode = 4;
            m_wait = true;
        }

        /// <summary>
        /// 年齢確認
        /// </summary>
        private void dateInputPopup()
        {
            // The lambda runs from DateInputPopup_V3 once its OK path has closed the panel, with 0
            // for any empty field.
            dateInputPopup_V3.Init((tempYear, tempMonth, tempDay) =>
            {

                DateTime nowTime = this.nowTime;

                // The range tests come first, and || stops at the first true one.
                // DateTime.DaysInMonth throws for a month outside 1 to 12 or a year outside 1 to
                // 9999, so it is reached only with valid values. Day 30 in month 2 then fails
                // because it exceeds DaysInMonth.
                bool errorCheck = tempYear <= 0 || tempYear > 9999 || tempMonth <= 0 || tempMonth > 12 || tempDay <= 0 || tempDay > DateTime.DaysInMonth(tempYear, tempMonth);

                int intDate = tempYear + tempMonth + tempDay;

                // An invalid date would throw in the DateTime constructor, so the default DateTime
                // is used instead, and errorCheck still routes to the error popup.
                DateTime tempDate = intDate == 0 || errorCheck ? new DateTime() : new DateTime(tempYear, tempMonth, tempDay);


                // Besides errorCheck, a date later than nowTime or more than 54750 days (150 ×
                // 365) before it is rejected. The error popup's callback reruns checkPayment,
                // which reopens entry while ageLimit is non-zero.
                if (((nowTime - tempDate).TotalDays > 54750) || (nowTime < tempDate) ||tempMonth <= 0 || tempMonth > 12 || tempDay <= 0 || tempDay > 31 || errorCheck)
                {
                    errorPopup_V3.Init(string.Empty, () => checkPayment(m_selectedItem));
                }
                else
                {
                    // Padding turns a year 5, month 3, day 7 entry into "0005", "03" and "07", so
                    // with the year capped at 9999 the saved code is eight digits.
                    this.tempYear = string.Format("{0:D4}", tempYear);
                    this.tempMonth = string.Format("{0:D2}", tempMonth);
                    this.tempDay = string.Format("{0:D2}", tempDay);

                        // SaveDate and dateInputPopup are the confirmation popup's two callbacks;
                        // the latter reopens date entry when invoked.
                        confirmPopup_V3.Init(string.Format("{0:D4}年{1:D2}月{2:D2}日", tempYear, tempMonth, tempDay), SaveDate, dateInputPopup);
                }

            });
        }

        void SaveDate()
        {
            // A ticket request leads the batch, ahead of requests whose queries call GetTicketID.
            // Reading the birth date back refreshes c_age and ageLimit, so a later checkPayment
            // can take the stored-date path. The last callback sets dateConnectFlg for Update.
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, false, string.Empty));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createSaveAgeDataThread());
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createTimeThread());
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createLocaAgeDataThread());
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createCallBackThread(() =>
            {
                dateConnectFlg = true;
            }));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
        }


        private T CreatePopup<T>(GameObject prefab, Transform parent)
        {
            // The parent is activated before the popup is attached, and the scale is reset because
            // SetParent keeps the world transform by default.
            GameObject tempPopup = Instantiate(prefab);
            parent.gameObject.SetActive(true);
            tempPopup.transform.SetParent(parent);
            tempPopup.transform.localScale = Vector3.one;

            // GetComponent returns null when the prefab lacks a T component.
            return tempPopup.GetComponent<T>();
        }

        void endSave()
        {
            // Queues a ticket request, the money report, a balance reload and createEndCall's save
            // step, then starts the connection.
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, false, string.Empty));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
            

            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createEndCall());
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
        }


        /// <summary>
        /// 課金価格などを取得
        /// </summary>
        /// <param name="dummy"></param>
        /// <returns></returns>
        private NetworkThreadObject getPaymentMasterThread(bool dummy = true)
        {
            // The success callback stores the payment master response; a null response leaves the
            // previous value in place.
            return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.get_all_payment_master_Q()
                    {
                        user_id = LocalSaveData.getUserID(),
                        os_type = DeviceMemory.getTermType()
                    };
                },
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    var temp = (PrilaLio.GameConnectProt.get_all_payment_master_R)r;
                    m_peyment_master = temp;

                    string tempDebugString = "---payment_master--";
                    for (int i = 0; i < temp.num; i++)
                    {
                        tempDebugString += "\ni:" + i;
                        tempDebugString += "\npayment_item_id:" + temp.payment_master_list[i].payment_item_id;
                        tempDebugString += "\nitem_id:" + temp.payment_master_list[i].item_id;
                        tempDebugString += "\ndisplay_price:" + temp.payment_master_list[i].display_price;
                        tempDebugString += "\namount:" + temp.payment_master_list[i].amount;
                    }
                }),
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {
                }),
                dummy, 200, 0, true
            );
        }

        /// <summary>
        /// 所持Gr
        /// </summary>
        private NetworkThreadObject createPlayerInfoThread (bool dummy = true)
        {
            return new NetworkThreadObject (
            () => 
            {
                return new load_user_info_Q()
                {
                    user_id = (int)GlobalDatas.m_userdata.m_userID
                };
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) => 
            {
                if(r == null)
                {
                    return;
                }

                var temp = (load_user_info_R)r;

                // Only a response with success 1 updates the balance, taking info[0].money into
                // both m_money and the global user data.
                if(temp.success != 1)
                {
                    return;
                }

                m_money = temp.info[0].money;
                 GlobalDatas.m_userdata.m_money = m_money;
            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() => 
            {
            }),
            dummy, 200
            );
        }

        /// <summary>
        /// タイトルでの接続に使うやつ
        /// </summary>
        /// <param name="dummy"></param>
        /// <returns></returns>
        private NetworkThreadObject createLoginCheckThread(bool dummy = true)
        {
            // The terminal ID is read when the thread object is built, while the ticket ID is read
            // later, when the query is built.
            string termIDTemp = LocalSaveData.getTermID();

            return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.user_login_check_Q()
                    {
                        user_id = LocalSaveData.getUserID(),
                        os_type = DeviceMemory.getTermType(),
                        term_id = termIDTemp,
                        //チケット再利用
                        ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID(),
                        play_version = 3
                    };
                },
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
                {
                }),
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {

                }),
                 dummy: dummy
            );
        }


        //接続前
        private NetworkThreadObject createCheckPaymentThread(bool dummy = true)
        {
            // The query indexes m_peyment_master with m_selectedItem at the moment it is built, so
            // the payment master response has to be stored by then.
            return new NetworkThreadObject(
                () =>
                {
                    return new PrilaLio.GameConnectProt.is_accounting_Q()
                    {
                        os_type = DeviceMemory.getTermType(),
                        user_id = LocalSaveData.user_id,
                        payment_item_id = m_peyment_master.payment_master_list[m_selectedItem].payment_item_id
                    };
                },
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
                {
                    if (r == null) return;
                    var temp = (is_accounting_R)r;
                }),
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {
                }),
                dummy: dummy
            );
        }

        private NetworkThreadObject createMoneyThread(bool dummy = true)
        {

            NetworkThreadObject tempObject = new NetworkThreadObject(

                () =>
                {
                    PrilaLio.GameConnectProt.money_Q money_Q = new PrilaLio.GameConnectProt.money_Q();

                            money_Q.user_id = (int) GlobalDatas.m_userdata.m_userID;
                            money_Q.device = DeviceMemory.getTermType ();
                            money_Q.os_version = string.Empty;
                            money_Q.transaction_id = string.Empty;

                            money_Q.money = m_list[m_selectedItem].m_price;

                            money_Q.device = DeviceMemory.getTermType();
                     money_Q.transaction_id = string.Empty;

                     // These later assignments decide what is sent. Receipt, key, user ID and OS
                     // version come from AndroidStoreManager's parsed purchase, and money comes
                     // from the selected product price.
                     money_Q.receipt = AndroidStoreManager.m_purchaseData;
                     money_Q.key = AndroidStoreManager.m_signature;
                     money_Q.user_id = AndroidStoreManager.m_userid;
                     money_Q.os_version = AndroidStoreManager.m_os_version;
                    money_Q.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();

                    return money_Q;
                },
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
                {
                    // Every success callback, even one with no response or with success other than
                    // 1, moves main4Android to mode 6, which consumes the purchase.
                    m_mode = 6;

                            if (r == null)
                    {
                        //仮データの挿入
                        if (dummy)
                        {
                            // With a dummy connection there is no response, so the product price
                            // is added to the local balance here.
                            GlobalDatas.m_userdata.m_money = GlobalDatas.m_userdata.m_money + m_list[m_selectedItem].m_price;
                        }

                        return;
                    }

                    PrilaLio.GameConnectProt.money_R money_R = (PrilaLio.GameConnectProt.money_R)r;

                    if(money_R.success != 1)
                    {
                        return;
                    }

                }),

                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {
                    // An error moves to idle mode 3 without consuming the purchase.
                    m_mode = 3;
                }),
                dummy: dummy
            );

            tempObject.m_bytesize = 4096;

            tempObject.m_bytesize = 9186;

            return tempObject;
        }

        //google繋ぐ用
        private NetworkThreadObject createMoneyThreadAndroid(bool dummy = true)
        {
            // The error callback captures this variable and reads it when it runs, after the
            // assignment below has completed.
            NetworkThreadObject obj = null;
            obj = new NetworkThreadObject(

                () =>
                {
                    PrilaLio.GameConnectProt.money_Q money_Q = new PrilaLio.GameConnectProt.money_Q();

                    money_Q.device = DeviceMemory.getTermType();
                    money_Q.transaction_id = string.Empty;

                    money_Q.os_version = AndroidStoreManager.m_os_version;
                    money_Q.receipt = AndroidStoreManager.m_purchaseData;
                    money_Q.key = AndroidStoreManager.m_signature;
                    // Unlike createMoneyThread, every value, the amount included, comes from
                    // AndroidStoreManager's analysis of a pending store purchase.
                    money_Q.money = AndroidStoreManager.m_money;
                    money_Q.user_id = AndroidStoreManager.m_userid;
                     money_Q.ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID();
                    return money_Q;
                },
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
                {
                    // Mode 22 consumes the purchase whatever the response says.
                    m_mode = 22;
                    if (r == null)
                    {
                        return;
                    }

                    PrilaLio.GameConnectProt.money_R money_R = (PrilaLio.GameConnectProt.money_R)r;
                    if (money_R.success != 1)
                    {
                        return;
                    }

                    // m_money grows only for a response with success 1; the player-info request
                    // queued after this one also writes m_money.
                    m_money += AndroidStoreManager.m_money;

                }),

                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {
                    // When m_isSkip is set, the purchase is consumed as after a success. Otherwise
                    // mode 2 reads the pending purchase again and resends it.
                    if (obj != null)
                    {
                        if (obj.m_isSkip)
                        {
                            m_mode = 22;
                        }
                        else
                        {
                            m_mode = 2;
                        }
                    }
                    else
                    {
                        m_mode = 2;
                    }
                }),
                dummy: dummy
            );
            obj.m_bytesize = 4096;
            obj.m_skipErrorNumber = new List<int>() { 3402, 3101 };
            return obj;
        }


        /// <summary>
        /// 一度生年月日がいれたものは登録されない
        /// </summary>
        public NetworkThreadObject createLocaAgeDataThread ()
        {
            return new NetworkThreadObject ( 
                () => 
                {
                    return new PrilaLio.GameConnectProt.get_birth_day_Q()
                    { 
                        user_id = LocalSaveData.getUserID (),
                        ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID ()
                    };
                }, 
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall ((r) => 
                {
                    var temp = (PrilaLio.GameConnectProt.get_birth_day_R)r;

                    c_age = temp.code;

                    // The code "0" is treated like no code, so both leave c_age null and set
                    // ageLimit to 2.
                    if (c_age == "0") 
                    {
                        c_age = null;
                    }

                    if (c_age == null)
                    {
                        ageLimit = 2;
                        //年齢制限入力
                    }
                    else 
                    {
                        ageLimit = 0;
                    }
                }),
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (() =>
                {
                    // A failed lookup restores 255, which also sends checkPayment to date entry.
                    ageLimit = byte.MaxValue;
                }),
                dummy: false
            );
        }

        public NetworkThreadObject createSaveAgeDataThread () 
        {
            return new NetworkThreadObject (
                () => 
                {
                    // Concatenating the padded parts gives the eight-digit code, for example
                    // "00050307", that checkPayment later splits with Substring.
                    return new PrilaLio.GameConnectProt.birth_day_Q ()
                    {  
                        user_id = LocalSaveData.getUserID (),
                        ticket_id = SingletonMonoBehaviour<NetworkManager_V3>.Instance.GetTicketID (),
                        code = this.tempYear + this.tempMonth + this.tempDay
                    };
                },

                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall ((r) =>
                {
                }),
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall (() => 
                {
                }),
                dummy: false
            );
        }

        /// <summary>
        /// 現在時刻を取得
        /// </summary>
        private NetworkThreadObject createTimeThread()
        {
            return new NetworkThreadObject(

                () =>
                {
                    return new get_time_Q()
                    {
                        user_id = LocalSaveData.getUserID()
                    };
                },
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
                {
                    var temp = (get_time_R)r;

                    // nowTime feeds the age check in checkPayment and the date limits in
                    // dateInputPopup; until this request succeeds it holds the default DateTime.
                    nowTime = GameParameter.createTime(temp.time);

                }),
                SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
                {
                }),
                dummy: false
            );
        }

         private NetworkThreadObject createEndCall()
        {
            return new  NetworkThreadObject (
            () =>
            {
                // The query builder returns null; the work is in the success callback.
                return null;
            },
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createSuccessCall((r) =>
            {
                    // Exceptions from GlobalDatas.saveFunc are caught and ignored, so the balance
                    // copy below still runs.
                    try
                    {
                        GlobalDatas.saveFunc ();
                    }
                    catch (System.Exception) 
                    {
                        
                    }

                    GlobalDatas.m_userdata.m_money = m_money;
            }),
            SingletonMonoBehaviour<NetworkManager_V3>.Instance.createErrorCall(() =>
            {
            }),
            true, 0
            );
        }


        public void OnClickSettlement () 
        {
            shopScene.OnClickSettlement ();
        }


        /// <summary>
        /// Price and store code of one GP product.
        /// </summary>
        class Product
        {
            public int m_price;
            public string m_code;
        }

       private bool main4Android()
        {
            // Advances one step per call. Each case moves m_mode on or waits while
            // AndroidStoreManager.m_wait is set, and a return of true holds back the rest of
            // Update.
            switch(m_mode)
            {
                // Mode 0 spends one frame, then mode 1 waits until the store stops waiting.
                case 0:
                    m_mode = 1;
                    return true;
                case 1:
                    if(!AndroidStoreManager.m_wait)
                    {
                        m_mode = 2;
                    }
                    return true;
                // Mode 2 takes the next purchase the store holds; when there is none it goes to
                // idle mode 3.
                case 2:
                    tempPurchase = AndroidStoreManager.getPurchaseData();
                    if(tempPurchase == null)
                    {
                        m_mode = 3;
                    }
                    else
                    {
                        
                        AndroidStoreManager.analysisPuchaseData(tempPurchase);
                        // A purchase missing its receipt, signature, amount or user ID is consumed
                        // without being reported.
                        if (AndroidStoreManager.m_purchaseData == null ||AndroidStoreManager.m_signature == null || AndroidStoreManager.m_money == 0 || AndroidStoreManager.m_userid == 0)
                        {
                            m_mode = 22;
                            return true;
                        }

                        // Otherwise a ticket, the money report and a balance reload are queued and
                        // started, and mode 21 waits for createMoneyThreadAndroid to set mode 22
                        // or 2.
                        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, false, string.Empty));
            
                        
                        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createMoneyThreadAndroid(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
                        SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
                        SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
                        m_mode = 21;
                    }
                    return true;
                case 21:
                    return true;
                // Modes 22 and 23 consume the purchase, wait for the store, reset it and return to
                // mode 2, so held purchases are drained one per loop until none remain.
                case 22:
                    AndroidStoreManager.consume (tempPurchase);
                    m_mode = 23;
                    return true;
                case 23:
                    if(!AndroidStoreManager.m_wait)
                    {
                        AndroidStoreManager.reset();
                        tempPurchase = null;
                        m_mode = 2;
                    }
                    return true;
                // Mode 3 is idle and lets Update run its checks.
                case 3:
                    break;
                // Mode 4 follows startPayment. When the store finishes, a purchase with
                // m_isPurchase set is reported to the server, and mode 5 waits for
                // createMoneyThread to set mode 6 or 3; otherwise the machine goes idle.
                case 4:
                    if (!AndroidStoreManager.m_wait)
                    {
                        m_wait = false;
                        if (AndroidStoreManager.m_isPurchase)
                        {
                            AndroidStoreManager.analysisPuchaseData ( AndroidStoreManager.m_purchaseData, AndroidStoreManager.m_signature);

                            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(SingletonMonoBehaviour<NetworkManager_V3>.Instance.createGetTicketThread(NetworkSetting.IS_DUMMY_CONNECT_TITLE, false, string.Empty));
            
                        
                            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createMoneyThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));
                            SingletonMonoBehaviour<NetworkManager_V3>.Instance.networkThreadObjectList.Add(createPlayerInfoThread(NetworkSetting.IS_DUMMY_CONNECT_SHOP));

                            SingletonMonoBehaviour<NetworkManager_V3>.Instance.StartConnet();
                            AndroidStoreManager.m_isPurchase = false;
                            m_mode = 5;
                        }
                        else
                        {
                            m_mode = 3;
                        }
                    }
                    return true;
                case 5:
                    return true;
                // Mode 6 starts consuming and breaks instead of returning true, so Update still
                // runs its checks this frame. Mode 7 then waits for the store, resets it and
                // settles in idle mode 3.
                case 6:
                    AndroidStoreManager.consume (AndroidStoreManager.getPurchaseData ());
                    m_mode = 7;
                    break;
                case 7:
                    if (!AndroidStoreManager.m_wait)
                    {
                        AndroidStoreManager.reset();
                        m_mode = 3;
                    }
                    else 
                    {
                        return true;
                    }
                    break;
            }
            return false;
       }

    }
