-- The promo database (PromoteKBAndroid.db): one gift per device id; the sample row's id matches no real device. See README.
CREATE TABLE AddGemsAndCoins (deviceId TEXT, Coin INTEGER, Whisk INTEGER, UniqueID TEXT, BoostIce INTEGER, BoostCake INTEGER,
  BoostServe INTEGER, BoostPan INTEGER, BoostX2 INTEGER, BoostTime INTEGER, InfiniteHeart INTEGER, Tickets INTEGER);
INSERT INTO AddGemsAndCoins VALUES ('sample-device-0000',500,5,'promo-sample-1',1,1,1,1,1,1,0,2);
