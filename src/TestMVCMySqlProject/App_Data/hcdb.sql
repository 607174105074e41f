CREATE TABLE IF NOT EXISTS hcusertype (
  Id tinyint unsigned NOT NULL,
  Name varchar(45) DEFAULT NULL,
  PRIMARY KEY (Id)
);

CREATE TABLE IF NOT EXISTS hcuser (
  Id bigint NOT NULL AUTO_INCREMENT,
  Name varchar(45) DEFAULT NULL,
  Password varchar(45) DEFAULT NULL,
  TypeId tinyint unsigned DEFAULT NULL,
  Email varchar(100) DEFAULT NULL,
  Gender varchar(10) DEFAULT NULL,
  Age tinyint DEFAULT NULL,
  PRIMARY KEY (Id),
  CONSTRAINT fk_hcuser_hcusertype FOREIGN KEY (TypeId) REFERENCES hcusertype (Id)
);

INSERT IGNORE INTO hcusertype (Id, Name) VALUES (1, 'Administrator'), (2, 'User'), (3, 'Guest');
